/*
 * Builds four ribbon commands the first time each is read and caches them, and attaches ribbon
 * labels, icons and tooltips to eleven of the built-in WPF EditingCommands. Each property checks
 * its private static field, creates the RibbonCommand only while that field is null, and then
 * returns the stored instance. RegisterUIProvidersForNonRibbonCommands handles commands that are
 * not RibbonCommand objects, so their display details must be registered separately through
 * RibbonCommandUIManager.
 */
using System.Windows.Documents;
using QuaneniaSoftware.Windows.Controls.Ribbon;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;

namespace Zalvarex.ControlCenter.Client.Widgets.Memo {
    public static class MemoCommands {
        public static RibbonCommand FontFamily {
            get {
                // The command is built on the first read only; every later read returns the same
                // instance held in _fontFamily.
                if (_fontFamily == null)
                    _fontFamily = new RibbonCommand("FontFamily", typeof(Ribbon), "Font Family", null, null, "Select font");
                return _fontFamily;
            }
        }

        public static RibbonCommand FontSize {
            get {
                if (_fontSize == null)
                    _fontSize = new RibbonCommand("FontSize", typeof(Ribbon), "Font Size", null, null, "Select font size");
                return _fontSize;
            }
        }

        public static RibbonCommand ApplyDefaultForeground {
            get {
                if (_applyDefaultForeground == null)
                    _applyDefaultForeground = new RibbonCommand("ApplyDefaultForeground", typeof(Ribbon), "Font Color", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/FontColor16.png");
                return _applyDefaultForeground;
            }
        }

        public static RibbonCommand ApplyForeground {
            get {
                if (_applyForeground == null)
                    _applyForeground = new RibbonCommand("ApplyForeground", typeof(Ribbon), "Text Color");
                return _applyForeground;
            }
        }

        /// <summary>
        /// Each call pairs one EditingCommands command with a provider. The provider holds a label,
        /// a null second argument, an icon resource from the DataWidget assembly and the tooltip
        /// text.
        /// </summary>
        public static void RegisterUIProvidersForNonRibbonCommands() {
            RibbonCommandUIManager.Register(EditingCommands.AlignCenter, new RibbonCommandUIProvider("Center", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/AlignTextCenter16.png", "Center text."));
            // The \r\n\r\n in this tooltip splits it into two paragraphs.
            RibbonCommandUIManager.Register(EditingCommands.AlignJustify, new RibbonCommandUIProvider("Justify", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/AlignTextJustify16.png", "Align text to both the left and right margins, adding extra space between words as necessary.\r\n\r\nThis creates a clean look along the left and right sides of the page."));
            RibbonCommandUIManager.Register(EditingCommands.AlignLeft, new RibbonCommandUIProvider("Align Text Left", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/AlignTextLeft16.png", "Align text to the left."));
            RibbonCommandUIManager.Register(EditingCommands.AlignRight, new RibbonCommandUIProvider("Align Text Right", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/AlignTextRight16.png", "Align text to the right."));
            RibbonCommandUIManager.Register(EditingCommands.DecreaseFontSize, new RibbonCommandUIProvider("Shrink Font", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/ShrinkFont16.png", "Decrease the font size."));
            RibbonCommandUIManager.Register(EditingCommands.IncreaseFontSize, new RibbonCommandUIProvider("Grow Font", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/GrowFont16.png", "Increase the font size."));
            RibbonCommandUIManager.Register(EditingCommands.ToggleBold, new RibbonCommandUIProvider("Bold", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/Bold16.png", "Make the selected text bold."));
            RibbonCommandUIManager.Register(EditingCommands.ToggleItalic, new RibbonCommandUIProvider("Italic", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/Italic16.png", "Italicize the selected text."));
            RibbonCommandUIManager.Register(EditingCommands.ToggleUnderline, new RibbonCommandUIProvider("Underline", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/Underline16.png", "Underline the selected text."));
            RibbonCommandUIManager.Register(EditingCommands.ToggleNumbering, new RibbonCommandUIProvider("Numbering", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/Numbering16.png", "Start a numbered list."));
            RibbonCommandUIManager.Register(EditingCommands.ToggleBullets, new RibbonCommandUIProvider("Bullets", null, @"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/Bullets16.png", "Start a bulleted list."));
        }

        /// <summary>
        /// These backing fields stay null until their property is read for the first time.
        /// </summary>
        private static RibbonCommand _fontFamily;
        private static RibbonCommand _fontSize;
        private static RibbonCommand _applyDefaultForeground;
        private static RibbonCommand _applyForeground;
    }

}
