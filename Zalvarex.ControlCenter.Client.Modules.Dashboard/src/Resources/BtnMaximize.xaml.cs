/*
 * Code-behind for five WPF user controls that only load their markup, plus mouse handlers that
 * switch the application-wide cursor to a four-way arrow over the move control.
 */
using System.Windows.Controls;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Resources
{
    public partial class BtnMaximize : UserControl
    {
        public BtnMaximize() { InitializeComponent(); }
    }

    public partial class BtnMinimize : UserControl
    {
        public BtnMinimize() { InitializeComponent(); }
    }

    public partial class BtnMove : UserControl
    {
        public BtnMove() { InitializeComponent(); }

        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // OverrideCursor applies to the whole application rather than this control.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.SizeAll;
        }

        private void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Null restores each element's own cursor; otherwise the arrow would persist
            // everywhere.
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
    }

    public partial class BtnMaximizePanel : UserControl
    {
        public BtnMaximizePanel() { InitializeComponent(); }
    }

    public partial class BtnMinimizePanel : UserControl
    {
        public BtnMinimizePanel() { InitializeComponent(); }
    }
}
