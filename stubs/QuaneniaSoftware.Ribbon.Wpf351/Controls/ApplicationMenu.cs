// Stand-in for the control suite's ribbon application menu: a menu opened by the ribbon's application button.
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Controls
{
    public class ApplicationMenu : ContextMenu
    {
    }
}
