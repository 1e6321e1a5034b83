using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.Ribbon;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
using System.Windows;

namespace Zalvarex.ControlCenter.Client.Widgets.Memo {
  /// <summary>
  ///   Interaction logic for MemoGroup.xaml
  /// </summary>
  public partial class MemoGroup : Group {
    /// <summary>
    /// The XAML declares no children, so the group starts empty.
    /// </summary>
    public MemoGroup() {
      InitializeComponent();
    }
  }
}
