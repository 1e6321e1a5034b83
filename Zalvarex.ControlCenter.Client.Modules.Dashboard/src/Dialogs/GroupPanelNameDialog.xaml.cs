/*
 * Shows a window that collects a group panel name in the PanelName dependency property, owned by
 * the window above the element it is given. Unlike the dashboard name dialog, it has no validation
 * or command binding, and the OK handler accepts the name without any check.
 */
using System.Windows;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Media;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Dialogs
{
    public partial class GroupPanelNameDialog : Window
    {
        public static readonly DependencyProperty PanelNameProperty = DependencyProperty.Register(
                                        "PanelName",
                                        typeof(string),
                                        typeof(GroupPanelNameDialog));

        public string PanelName
        {
            get
            {
                return (string)GetValue(PanelNameProperty);
            }
            set
            {
                SetValue(PanelNameProperty, value);
            }
        }

        public GroupPanelNameDialog(DependencyObject parent)
        {
            InitializeComponent();

            // If the passed element has no Window ancestor, Owner stays unset and construction
            // carries on without it.
            Window parentWindow = (Window)QuaneniaSoftware.Windows.Media.VisualTreeHelperExtended.GetAncestor(parent, typeof(Window));
            if (parentWindow != null)
            {
                this.Owner = parentWindow;
            }

            this.DataContext = this;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it and makes
            // ShowDialog return true, so no explicit Close call is needed here.
            this.DialogResult = true;
        }
    }

}
