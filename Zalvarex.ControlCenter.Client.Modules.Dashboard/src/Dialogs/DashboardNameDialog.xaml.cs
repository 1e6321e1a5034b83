/*
 * Shows a window that asks for a dashboard name, held in the DashboardName dependency property,
 * and the window sets itself as the data context so its own markup binds to that property. The
 * confirm command stays disabled while the name text box reports a validation error. Executing the
 * command ends the dialog with a true result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaneniaSoftware.Windows.Media;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Dialogs
{
    public partial class DashboardNameDialog : Window
    {
        /// <summary>
        /// The command to check whether the entered name is a valid node name
        /// </summary>
        public static RoutedCommand ValidateEntryCommand = new RoutedCommand();

        public static readonly DependencyProperty DashboardNameProperty = DependencyProperty.Register(
                                        "DashboardName",
                                        typeof(string),
                                        typeof(DashboardNameDialog));

        public string DashboardName
        {
            get 
            {
                return (string)GetValue(DashboardNameProperty);
            }
            set 
            {
                SetValue(DashboardNameProperty, value);
            }
        }

        public DashboardNameDialog(DependencyObject parent)
        {
            InitializeComponent();

            // Walks up from the element passed in to its enclosing Window, and when none is found
            // the dialog is simply left without an owner.
            Window parentWindow = (Window)QuaneniaSoftware.Windows.Media.VisualTreeHelperExtended.GetAncestor(parent, typeof(Window));
            if (parentWindow != null)
            {
                this.Owner = parentWindow;
            }

            // Makes bindings in the dialog's markup resolve against this window, including its
            // DashboardName property.
            this.DataContext = this;
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Reads the error flag that WPF sets on _txtDashboardName when a binding validation
            // rule rejects its text, and while the flag is set CanExecute is false so the command
            // cannot run.
            bool hasError = Validation.GetHasError(_txtDashboardName);
            e.CanExecute = (hasError == true) ? false : true;
        }
    }
}
