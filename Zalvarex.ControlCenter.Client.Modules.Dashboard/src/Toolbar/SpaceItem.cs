using System.Windows.Controls;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Toolbar
{
  public partial class SpaceItem : UserControl
  {
    /// <summary>
    /// Marker control, a labelled tile; the spacer handler checks for this type before starting a drag of
    /// ComponentType.Space.
    /// </summary>
    public SpaceItem()
    {
      InitializeComponent();
    }
  }
}
