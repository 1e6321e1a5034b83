// Stand-in for the control suite's NavigationBar: panes chosen by buttons at the bottom, the chosen pane's content shown above.
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.Navigation
{
    public class NavigationBar : TabControl
    {
        public NavigationBar()
        {
            TabStripPlacement = Dock.Bottom;
        }
    }
}
