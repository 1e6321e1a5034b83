/*
 * Code-behind for a ribbon group whose content comes entirely from its XAML.
 */
namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.RibbonGroups
{
    public partial class DataWidgetGroup
    {
        public DataWidgetGroup()
        {
            this.InitializeComponent();
        }
    }
}
