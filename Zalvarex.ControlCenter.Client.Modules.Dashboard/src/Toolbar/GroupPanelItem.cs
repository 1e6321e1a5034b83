using System.Windows.Controls;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Toolbar
{
  public partial class GroupPanelItem : UserControl
  {
    /// <summary>
    /// Marker control, a labelled tile; the toolbar's group panel handler recognises it by type inside a
    /// ToolbarItem's Viewbox.
    /// </summary>
    public GroupPanelItem()
    {
      InitializeComponent();
    }
  }
}
