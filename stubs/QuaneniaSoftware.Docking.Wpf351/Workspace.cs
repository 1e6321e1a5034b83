// Stand-in for the control suite's docking workspace: the content that fills a dock site beside its docked windows.
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.Docking
{
    public class Workspace : ContentControl
    {
    }
}
