// Stand-in for the control suite's docking direction: the side of a target a window docks to, or its content.
namespace QuaneniaSoftware.Windows.Controls.Docking
{
    public enum Direction
    {
        Left,
        Top,
        Right,
        Bottom,
        Content
    }
}
