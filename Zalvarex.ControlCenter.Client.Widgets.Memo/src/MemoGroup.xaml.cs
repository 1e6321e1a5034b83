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
    /// The XAML declares the formatting controls for the MemoCommands and the editing commands.
    /// </summary>
    public MemoGroup() {
      InitializeComponent();
    }
  }
}
