// Stand-in for the control suite's ribbon tab: a row of groups shown when the tab is selected.
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Controls
{
    public class Tab : ItemsControl
    {
        internal static readonly ItemsPanelTemplate HorizontalPanel = CreateHorizontalPanel();

        public Tab()
        {
            ItemsPanel = HorizontalPanel;
        }

        private static ItemsPanelTemplate CreateHorizontalPanel()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var template = new ItemsPanelTemplate(panel);
            template.Seal();
            return template;
        }
    }
}
