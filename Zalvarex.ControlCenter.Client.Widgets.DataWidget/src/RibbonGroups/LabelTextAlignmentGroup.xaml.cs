/*
 * Code-behind for the label text alignment ribbon group, which only loads its XAML.
 */
namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.RibbonGroups
{
    public partial class LabelTextAlignmentGroup
    {
        public LabelTextAlignmentGroup()
        {
            this.InitializeComponent();
        }
    }
}
