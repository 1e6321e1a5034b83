using System.Windows.Controls;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Toolbar
{
  public partial class SpaceItem : UserControl
  {
    /// <summary>
    /// Empty marker control; the spacer handler checks for this type before starting a drag of
    /// ComponentType.Space.
    /// </summary>
    public SpaceItem()
    {
      InitializeComponent();
    }
  }
}
