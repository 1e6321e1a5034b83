// Stand-in for the control suite's document window: a docking window shown as a tab in the filling part of its dock site.
namespace QuaneniaSoftware.Windows.Controls.Docking
{
    public class DocumentWindow : DockingWindow
    {
        public DocumentWindow(DockSite dockSite)
            : base(dockSite)
        {
            dockSite.Documents.Add(this);
        }

        internal override Direction DefaultDirection
        {
            get { return Direction.Content; }
        }
    }
}
