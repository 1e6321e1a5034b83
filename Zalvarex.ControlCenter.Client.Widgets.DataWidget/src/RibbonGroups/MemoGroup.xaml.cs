/*
 * Code-behind for the memo ribbon group, which only loads its XAML.
 */
namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.RibbonGroups
{
    public partial class MemoGroup
    {
        public MemoGroup()
        {
            this.InitializeComponent();
        }
    }
}
