// Stand-in for the control suite's ribbon combo box: the framework's combo box inside a ribbon group.
namespace QuaneniaSoftware.Windows.Controls.Ribbon.Controls
{
    public class ComboBox : System.Windows.Controls.ComboBox
    {
    }
}
