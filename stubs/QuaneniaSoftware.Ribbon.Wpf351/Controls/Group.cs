// Stand-in for the control suite's ribbon group: a bordered row of controls inside a ribbon tab.
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Controls
{
    public class Group : ItemsControl
    {
        public Group()
        {
            ItemsPanel = Tab.HorizontalPanel;
            BorderBrush = SystemColors.ControlDarkBrush;
            BorderThickness = new Thickness(0, 0, 1, 0);
            Padding = new Thickness(3);
        }
    }
}
