/*
 * Declares the data widget's ribbon commands as static fields, created once when the class is
 * first used and shared by every widget. Each one is built from a name constant in Const, the
 * owner type WidgetConfiguration, the text shown, two arguments that are null or one null and an
 * image path, and the tooltip text.
 */
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Constants;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Commands
{
    /// <summary>
    /// The data widget's own commands under the names Const gives them; the widget binds them for
    /// its ribbon groups and its context menu.
    /// </summary>
    public static class DataWidgetCommands
    {
        /// <summary>
        /// Label placement uses five commands, one for each side plus one for no label.
        /// </summary>
        public static readonly RibbonCommand LabelOrientationNone = new RibbonCommand(Const.COMMAND_LABEL_ORIENTATION_NONE, typeof(WidgetConfiguration), "No Label", null, null, "Hide the label.");
        public static readonly RibbonCommand LabelOrientationLeft = new RibbonCommand(Const.COMMAND_LABEL_ORIENTATION_LEFT, typeof(WidgetConfiguration), "Left", null, null, "Show the label left of the widget.");
        public static readonly RibbonCommand LabelOrientationRight = new RibbonCommand(Const.COMMAND_LABEL_ORIENTATION_RIGHT, typeof(WidgetConfiguration), "Right", null, null, "Show the label right of the widget.");
        public static readonly RibbonCommand LabelOrientationTop = new RibbonCommand(Const.COMMAND_LABEL_ORIENTATION_TOP, typeof(WidgetConfiguration), "Top", null, null, "Show the label above the widget.");
        public static readonly RibbonCommand LabelOrientationBottom = new RibbonCommand(Const.COMMAND_LABEL_ORIENTATION_BOTTOM, typeof(WidgetConfiguration), "Bottom", null, null, "Show the label below the widget.");

        /// <summary>
        /// Top and Bottom appear here and among the placement commands as well; the commands are
        /// told apart by their name constants, not by the text shown.
        /// </summary>
        public static readonly RibbonCommand LabelVerticalAlignmentTop = new RibbonCommand(Const.COMMAND_LABEL_VERT_ALIGNMENT_TOP, typeof(WidgetConfiguration), "Top", null, null, "Align the label text to the top.");
        public static readonly RibbonCommand LabelVerticalAlignmentCenter = new RibbonCommand(Const.COMMAND_LABEL_VERT_ALIGNMENT_CENTER, typeof(WidgetConfiguration), "Middle", null, null, "Center the label text vertically.");
        public static readonly RibbonCommand LabelVerticalAlignmentBottom = new RibbonCommand(Const.COMMAND_LABEL_VERT_ALIGNMENT_BOTTOM, typeof(WidgetConfiguration), "Bottom", null, null, "Align the label text to the bottom.");
        /// <summary>
        /// Only the horizontal alignment commands carry an image, given as a resource path in the
        /// DataWidget assembly's component form.
        /// </summary>
        public static readonly RibbonCommand LabelHorizontalAlignmentLeft = new RibbonCommand(Const.COMMAND_LABEL_HORZ_ALIGNMENT_LEFT, typeof(WidgetConfiguration), "Align Left", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/AlignTextLeft16.png", "Align the label text to the left.");
        public static readonly RibbonCommand LabelHorizontalAlignmentCenter = new RibbonCommand(Const.COMMAND_LABEL_HORZ_ALIGNMENT_CENTER, typeof(WidgetConfiguration), "Center", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/AlignTextCenter16.png", "Center the label text.");
        public static readonly RibbonCommand LabelHorizontalAlignmentRight = new RibbonCommand(Const.COMMAND_LABEL_HORZ_ALIGNMENT_RIGHT, typeof(WidgetConfiguration), "Align Right", null, "/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/AlignTextRight16.png", "Align the label text to the right.");

        /// <summary>
        /// These commands carry no font or size of their own; their tooltips refer to the one that
        /// is selected.
        /// </summary>
        public static readonly RibbonCommand LabelFontFamily = new RibbonCommand(Const.COMMAND_LABEL_FONT_FAMILY, typeof(WidgetConfiguration), "Apply Font", null, null, "Use the selected font for the label.");
        public static readonly RibbonCommand LabelFontSize = new RibbonCommand(Const.COMMAND_LABEL_FONT_SIZE, typeof(WidgetConfiguration), "Apply Size", null, null, "Use the selected font size for the label.");

        /// <summary>
        /// Unlike the label commands above, these act on the widget's elements and not on its
        /// label.
        /// </summary>
        public static readonly RibbonCommand RemoveElement = new RibbonCommand(Const.COMMAND_REMOVE_ELEMENT, typeof(WidgetConfiguration), "Remove Element", null, null, "Remove the selected element from the widget.");
        /// <summary>
        /// The tooltip speaks of the next view that can show the elements; which views exist is
        /// left to the widget.
        /// </summary>
        public static readonly RibbonCommand AlterView = new RibbonCommand(Const.COMMAND_ALTER_VIEW, typeof(WidgetConfiguration), "Alter View", null, null, "Show the elements in the next view that can show them.");
    }
}
