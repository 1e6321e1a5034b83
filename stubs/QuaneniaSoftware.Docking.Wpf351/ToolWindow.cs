// Stand-in for the control suite's tool window: a docking window listed in its dock site's ToolWindows.
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.Docking
{
    public class ToolWindow : DockingWindow
    {
        public ToolWindow(DockSite dockSite)
            : base(dockSite)
        {
            dockSite.ToolWindows.Add(this);
        }

        // The options of the suite's docking user interface; this stand-in offers none of those
        // gestures and only keeps the values.
        public bool CanAttach { get; set; }

        public bool CanAutoHide { get; set; }

        public bool CanBecomeDocument { get; set; }

        public bool CanClose { get; set; }

        public bool CanDockBottom { get; set; }

        public bool CanDockLeft { get; set; }

        public bool CanDockRight { get; set; }

        public bool CanDockTop { get; set; }

        public bool CanDrag { get; set; }

        public bool CanMaximize { get; set; }

        public bool HasOptions { get; set; }

        internal override Direction DefaultDirection
        {
            get { return Direction.Left; }
        }
    }
}
