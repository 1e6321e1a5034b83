using System.Windows.Controls;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Toolbar
{
  public partial class MemoItem : UserControl
  {
    /// <summary>
    /// Marker control, a labelled tile; the memo handler checks for this type before starting a drag of
    /// ComponentType.Memo.
    /// </summary>
    public MemoItem()
    {
      InitializeComponent();
    }
  }
}
