/*
 * Provides the ribbon commands shared by the analyse controls and attaches ribbon display data to
 * built-in WPF editing commands. Four RibbonCommand instances, for font family, font size and the
 * two text colour actions, live in static fields. Each is created the first time its property is
 * read, so later callers get that same instance. RegisterUIProvidersForNonRibbonCommands creates
 * no commands of its own. It pairs existing EditingCommands with a RibbonCommandUIProvider
 * carrying a label, an image pack URI from this assembly and a tooltip, so those commands can
 * appear in a ribbon.
 */
using QuaneniaSoftware.Windows.Controls.Ribbon;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;
using System.Windows;
using System.Windows.Documents;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Commands
{
    /// <summary>
    /// This class is used to create all commands for Analysecontrols. Some commands are based on Quanenia and
    /// some are from the Framework.
    /// </summary>
    public static class AnalyseControlCommands
    {

        /// <summary>
        /// Represents all commands
        /// </summary>
        private static RibbonCommand _fontFamily;
        /// <summary>
        /// Each field stays null until its property is first read.
        /// </summary>
        private static RibbonCommand _fontSize;
        private static RibbonCommand _applyDefaultForeground;
        private static RibbonCommand _applyForeground;

        /// <summary>
        /// Gets the fontfamily command
        /// </summary>
        public static RibbonCommand FontFamily
        {
            get
            {
                // The first read builds the command and stores it; every later read returns the
                // stored instance.
                if (_fontFamily == null)
                {
                    // Arguments: command name, owning type Ribbon, display text "Font Family", two
                    // null values and the text "Select font".
                    _fontFamily = new RibbonCommand("FontFamily", typeof(Ribbon), "Font Family", null, null, "Select font");
                }
                return _fontFamily;
            }
        }

        /// <summary>
        /// Gets the fontsize command
        /// </summary>
        public static RibbonCommand FontSize
        {
            get
            {
                if (_fontSize == null)
                {
                    // Same lazy pattern as FontFamily, with its own name, display text and
                    // descriptive text.
                    _fontSize = new RibbonCommand("FontSize", typeof(Ribbon), "Font Size", null, null, "Select font size");
                }
                return _fontSize;
            }
        }

        /// <summary>
        /// Gets the ApplyForegroundDefault command
        /// </summary>
        public static RibbonCommand ApplyDefaultForeground
        {
            get
            {
                if (_applyDefaultForeground == null)
                {
                    // Unlike the font commands, this one passes an image pack URI from this
                    // assembly's Images folder and no descriptive text.
                    _applyDefaultForeground = new RibbonCommand("ApplyDefaultForeground", typeof(Ribbon), "Font Color", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/FontColor16.png");
                }
                return _applyDefaultForeground;
            }
        }

        /// <summary>
        /// Gets the textcolor command
        /// </summary>
        public static RibbonCommand ApplyForeground
        {
            get
            {
                if (_applyForeground == null)
                {
                    // This uses a shorter constructor form with only the name, owning type and
                    // display text.
                    _applyForeground = new RibbonCommand("ApplyForeground", typeof(Ribbon), "Text Color");
                }
                return _applyForeground;
            }
        }

        /// <summary>
        /// Registers commands with capability to be inside ribbon
        /// </summary>
        public static void RegisterUIProvidersForNonRibbonCommands()
        {
            // Each call pairs a built-in editing command with a provider holding its label, a null
            // second argument, an image from this assembly and a tooltip.
            RibbonCommandUIManager.Register(EditingCommands.AlignCenter,
                new RibbonCommandUIProvider("Center", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/AlignTextCenter16.png", "Center text."));

            // The justify tooltip holds two CR-LF pairs, splitting it into two paragraphs.
            RibbonCommandUIManager.Register(EditingCommands.AlignJustify,
                new RibbonCommandUIProvider("Justify", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/AlignTextJustify16.png", "Align text to both the left and right margins, adding extra space between words as necessary.\r\n\r\nThis creates a clean look along the left and right sides of the page."));

            RibbonCommandUIManager.Register(EditingCommands.AlignLeft,
                new RibbonCommandUIProvider("Align Text Left", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/AlignTextLeft16.png", "Align text to the left."));

            RibbonCommandUIManager.Register(EditingCommands.AlignRight,
                new RibbonCommandUIProvider("Align Text Right", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/AlignTextRight16.png", "Align text to the right."));

            RibbonCommandUIManager.Register(EditingCommands.DecreaseFontSize,
                new RibbonCommandUIProvider("Shrink Font", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/ShrinkFont16.png", "Decrease the font size."));

            RibbonCommandUIManager.Register(EditingCommands.IncreaseFontSize,
                new RibbonCommandUIProvider("Grow Font", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/GrowFont16.png", "Increase the font size."));

            // Bold, italic and underline toggle formatting on the selected text, as their tooltips
            // say.
            RibbonCommandUIManager.Register(EditingCommands.ToggleBold, new RibbonCommandUIProvider("Bold",  null,"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/Bold16.png", "Make the selected text bold."));

            RibbonCommandUIManager.Register(EditingCommands.ToggleItalic, new RibbonCommandUIProvider("Italic",  null,"/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/Italic16.png", "Italicize the selected text."));

            RibbonCommandUIManager.Register(EditingCommands.ToggleUnderline, new RibbonCommandUIProvider("Underline", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/Underline16.png", "Underline the selected text."));

            // Numbering and bullets toggle list formatting, completing the set of editing commands
            // given ribbon providers here.
            RibbonCommandUIManager.Register(EditingCommands.ToggleNumbering,
                new RibbonCommandUIProvider("Numbering", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/Numbering16.png", "Start a numbered list."));

            RibbonCommandUIManager.Register(EditingCommands.ToggleBullets,
                new RibbonCommandUIProvider("Bullets", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/Bullets16.png", "Start a bulleted list."));
        }
    }
}
