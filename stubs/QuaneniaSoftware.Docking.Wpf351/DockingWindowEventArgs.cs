// Stand-in for the control suite's docking window event data: names the window that was activated or deactivated.
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.Docking
{
    public class DockingWindowEventArgs : RoutedEventArgs
    {
        public DockingWindowEventArgs(RoutedEvent routedEvent, DockingWindow window)
            : base(routedEvent)
        {
            Window = window;
        }

        public DockingWindow Window { get; private set; }
    }
}
