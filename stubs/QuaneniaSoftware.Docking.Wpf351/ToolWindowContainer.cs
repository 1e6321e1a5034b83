// Stand-in for the control suite's tool window container: the tabbed frame of a dock site that holds docked windows.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaneniaSoftware.Windows.Controls.Docking.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Docking
{
    public class ToolWindowContainer : TabControl
    {
        private static readonly DependencyPropertyKey SelectedToolWindowPropertyKey = DependencyProperty.RegisterReadOnly(
            "SelectedToolWindow", typeof(ToolWindow), typeof(ToolWindowContainer), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty SelectedToolWindowProperty = SelectedToolWindowPropertyKey.DependencyProperty;

        internal ToolWindowContainer(DockSite dockSite, Direction direction)
        {
            DockSite = dockSite;
            Direction = direction;
            Splitter = new ContainerSplitter(this);
        }

        public ToolWindow SelectedToolWindow
        {
            get { return (ToolWindow)GetValue(SelectedToolWindowProperty); }
        }

        internal DockSite DockSite { get; private set; }

        internal Direction Direction { get; set; }

        internal ContainerSplitter Splitter { get; private set; }

        internal bool HasOpenWindows
        {
            get { return Items.OfType<DockingWindow>().Any(window => window.IsOpen); }
        }

        /// <summary>Selects an open window after the selected one was closed.</summary>
        internal void SelectOpenWindow()
        {
            if (!(SelectedItem is DockingWindow window && window.IsOpen))
                SelectedItem = Items.OfType<DockingWindow>().FirstOrDefault(w => w.IsOpen);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SetValue(SelectedToolWindowPropertyKey, SelectedItem as ToolWindow);
            // Choosing another tab of the active window's container activates that tab.
            var selected = SelectedItem as DockingWindow;
            if (selected != null && e.RemovedItems.Contains(DockSite.ActiveWindow))
                DockSite.SetActiveWindow(selected);
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            var selected = SelectedItem as DockingWindow;
            if (selected != null)
                DockSite.SetActiveWindow(selected);
        }
    }
}
