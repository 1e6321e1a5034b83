// Stand-in for the control suite's DockSite: lays out docked window containers with splitters around a filling workspace or document area, and tracks the active window.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Docking
{
    public class DockSite : DockPanel
    {
        public static readonly RoutedEvent WindowActivatedEvent = EventManager.RegisterRoutedEvent(
            "WindowActivated", RoutingStrategy.Bubble, typeof(EventHandler<DockingWindowEventArgs>), typeof(DockSite));

        public static readonly RoutedEvent WindowDeactivatedEvent = EventManager.RegisterRoutedEvent(
            "WindowDeactivated", RoutingStrategy.Bubble, typeof(EventHandler<DockingWindowEventArgs>), typeof(DockSite));

        private Workspace _workspace;

        static DockSite()
        {
            // The dock site paints a solid background, so its empty area is hit-testable.
            BackgroundProperty.OverrideMetadata(typeof(DockSite), new FrameworkPropertyMetadata(Brushes.White));
        }

        public DockSite()
        {
            ToolWindows = new ObservableCollection<ToolWindow>();
            Documents = new Collection<DocumentWindow>();
            Containers = new List<ToolWindowContainer>();
        }

        /// <summary>Raised, and bubbled to the elements around the dock site, when its active window changes.</summary>
        public event EventHandler<DockingWindowEventArgs> WindowActivated
        {
            add { AddHandler(WindowActivatedEvent, value); }
            remove { RemoveHandler(WindowActivatedEvent, value); }
        }

        public event EventHandler<DockingWindowEventArgs> WindowDeactivated
        {
            add { AddHandler(WindowDeactivatedEvent, value); }
            remove { RemoveHandler(WindowDeactivatedEvent, value); }
        }

        /// <summary>The tool windows created for this dock site, open or closed, until they are destroyed.</summary>
        public ObservableCollection<ToolWindow> ToolWindows { get; private set; }

        public DockingWindow ActiveWindow { get; private set; }

        internal Collection<DocumentWindow> Documents { get; private set; }

        /// <summary>The containers from the outermost to the innermost.</summary>
        internal List<ToolWindowContainer> Containers { get; private set; }

        internal IEnumerable<DockingWindow> Windows
        {
            get { return ToolWindows.Cast<DockingWindow>().Concat(Documents); }
        }

        /// <summary>Docks the window to a side of the dock site (target null) or beside or into the target's container.</summary>
        internal void Dock(DockingWindow window, DockingWindow target, Direction direction)
        {
            ToolWindowContainer targetContainer = target == null ? null : target.Container;
            if (window.Container != null)
                window.Container.Items.Remove(window);
            ToolWindowContainer container;
            if (direction == Direction.Content)
            {
                container = targetContainer ?? Containers.FirstOrDefault(c => c.Direction == Direction.Content);
                if (container == null)
                {
                    container = new ToolWindowContainer(this, Direction.Content);
                    Containers.Add(container);
                }
            }
            else
            {
                container = new ToolWindowContainer(this, direction);
                Containers.Insert(targetContainer == null ? 0 : Math.Max(0, Containers.IndexOf(targetContainer)), container);
            }
            window.Visibility = Visibility.Visible;
            container.Items.Add(window);
            container.SelectedItem = window;
            Containers.RemoveAll(c => c.Items.Count == 0);
            Relayout();
        }

        internal void OnWindowClosed(DockingWindow window, ToolWindowContainer container)
        {
            container.SelectOpenWindow();
            if (ActiveWindow == window)
                SetActiveWindow(null);
            Relayout();
        }

        internal void Remove(DockingWindow window)
        {
            if (window.Container != null)
                window.Container.Items.Remove(window);
            var toolWindow = window as ToolWindow;
            if (toolWindow != null)
                ToolWindows.Remove(toolWindow);
            else
                Documents.Remove((DocumentWindow)window);
            Containers.RemoveAll(c => c.Items.Count == 0);
            Relayout();
        }

        internal void SetActiveWindow(DockingWindow window)
        {
            DockingWindow old = ActiveWindow;
            if (old == window)
                return;
            ActiveWindow = window;
            if (old != null)
                RaiseEvent(new DockingWindowEventArgs(WindowDeactivatedEvent, old));
            if (window != null)
                RaiseEvent(new DockingWindowEventArgs(WindowActivatedEvent, window));
        }

        /// <summary>
        /// Puts the containers with open windows in their places: each docked one with its splitter, then the
        /// filling part, which is the document container, else the workspace, else the innermost container.
        /// </summary>
        internal void Relayout()
        {
            if (_workspace == null)
                _workspace = Children.OfType<Workspace>().FirstOrDefault();
            Children.Clear();
            List<ToolWindowContainer> open = Containers.Where(c => c.HasOpenWindows).ToList();
            UIElement fill = open.FirstOrDefault(c => c.Direction == Direction.Content) ?? (UIElement)_workspace ?? open.LastOrDefault();
            foreach (ToolWindowContainer container in open)
            {
                if (container == fill || container.Direction == Direction.Content)
                    continue;
                Dock side = (Dock)Enum.Parse(typeof(Dock), container.Direction.ToString());
                SetDock(container, side);
                SetDock(container.Splitter, side);
                container.Splitter.Orient();
                if ((side == System.Windows.Controls.Dock.Left || side == System.Windows.Controls.Dock.Right) && double.IsNaN(container.Width))
                    container.Width = 200;
                else if ((side == System.Windows.Controls.Dock.Top || side == System.Windows.Controls.Dock.Bottom) && double.IsNaN(container.Height))
                    container.Height = 150;
                Children.Add(container);
                Children.Add(container.Splitter);
            }
            var fillContainer = fill as ToolWindowContainer;
            if (fillContainer != null)
            {
                fillContainer.ClearValue(WidthProperty);
                fillContainer.ClearValue(HeightProperty);
            }
            if (fill != null)
                Children.Add(fill);
            LastChildFill = true;
        }
    }
}
