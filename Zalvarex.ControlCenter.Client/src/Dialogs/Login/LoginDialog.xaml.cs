/*
 * A login window that fills in the user and domain from the current Windows identity. It then
 * hands the login to MainService on a background task. The result comes back only through the
 * service's SessionCreated and LoginFailed events. SessionCreated closes the dialog with a true
 * result. LoginFailed shows the message in red and clears the busy state so the user can try
 * again. UseSingleSignOn chooses between a login with no arguments and a login with the typed
 * user, password and domain.
 */
using System;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Services.Logger;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using QuaneniaSoftware.Windows.Media;
using System.Windows.Media;
using System.Security;
using System.Security.Principal;

using System.Windows.Controls;


namespace Zalvarex.ControlCenter.Client.Dialogs.Login
{
    /// <summary>
    /// Interaction logic for LoginDialog.xaml
    /// </summary>
    public partial class LoginDialog : Window
    {
        /// <summary>
        /// Defaults to true. The change callback writes the new value back into the same property.
        /// </summary>
        public static readonly DependencyProperty UseSingleSignOnProperty =
           DependencyProperty.Register("UseSingleSignOn", typeof(bool), typeof(LoginDialog),
           new PropertyMetadata(true, OnUseSingleSignOnChanged));

        private bool UseSingleSignOn
        {
            get { return (bool)GetValue(UseSingleSignOnProperty); }
            set { SetValue(UseSingleSignOnProperty, value); }
        }

        private static void OnUseSingleSignOnChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            LoginDialog element = source as LoginDialog;

            // Assigns the value the property already holds. WPF raises no change for an equal
            // value, so this does not call the callback again.
            element.UseSingleSignOn = (bool)e.NewValue;
        }

        /// <summary>
        /// Set to true when a login request starts and back to false on LoginFailed. On success the
        /// dialog closes instead of resetting it.
        /// </summary>
        public static readonly DependencyProperty LoginExecutingProperty =
            DependencyProperty.Register("LoginExecuting", typeof(bool), typeof(LoginDialog), new PropertyMetadata(false));

        private bool LoginExecuting
        {
            get { return (bool)GetValue(LoginExecutingProperty); }
            set { SetValue(LoginExecutingProperty, value); }
        }

        public LoginDialog(DependencyObject parent)
        {
            this.InitializeComponent();

            // The owner is set only when an enclosing Window is found from the given element;
            // otherwise the dialog has no owner.
            Window window = (Window)VisualTreeHelperExtended.GetAncestor(parent, typeof(Window));

            if (window != null)
            {
                this.Owner = window;
            }

            
            this.UseSingleSignOn = true;
            string[] identityParts = WindowsIdentity.GetCurrent().Name.Split('\\');
            this.userName.Text = identityParts[1];
            this.userPassword.Password = "";
            this.userDomain.Text =  identityParts[0];


            // Event handlers
            MainService.Instance.SessionCreated += this.MainService_SessionCreated;
            // Both handlers are removed in CloseDialog and again when the window closes by any
            // other way.
            MainService.Instance.LoginFailed += MainService_LoginFailed;
            this.Closed += (s, args) =>
            {
                MainService.Instance.SessionCreated -= this.MainService_SessionCreated;
                MainService.Instance.LoginFailed -= this.MainService_LoginFailed;
            };
        }

        /// ######################################################################
        // event handlers
        void MainService_SessionCreated(object sender, SessionCreatedEventArgs e)
        {
            Logger.Instance.Information(Priority.Low, string.Format("Session created: {0}", e.SessionId));
            // Passing true sets DialogResult to true, so the code that opened the dialog can see
            // that a session was created.
            CloseDialog(true);          
        }

        /// ######################################################################
        void MainService_LoginFailed(object sender, LoginFailedEventArgs e)
        {
               
            Logger.Instance.Warning(Priority.Low, string.Format("Login failed with error: {0}", e.Message));            
            
            // Clears the busy state and restores the cursor after showing the message, so the
            // login button can be used again.
            this._loginMessage.Text = e.Message;
            this._loginMessage.Foreground = Brushes.Red;

            LoginExecuting = false;            

            this.Cursor = Cursors.Arrow;
        }

        /// ######################################################################
        private void btnLoginOK_Click(object sender, RoutedEventArgs e)
        {
            // The busy state and the cleared message are set before the task starts, so an old
            // failure text is not left on screen during the new attempt.
            LoginExecuting = true;
            this.Cursor = Cursors.Wait;            

            this._loginMessage.Text = "";
            this._loginMessage.Foreground = Brushes.White;

            //Enable Single Sign-On

            if (UseSingleSignOn)
            {
                // Single sign-on calls Login with no credentials on a pool thread. The return
                // keeps the credential path from also running.
                Task.Factory.StartNew(new Action(() =>
                {                  

                 MainService.Instance.Login();                                    
                }));

                return;
            }

            // The control values are read here on the UI thread before the task starts. WPF
            // controls can only be read from the thread that owns them.
            var user = userName.Text;
            var password = userPassword.SecurePassword;
            var domain = userDomain.Text;
            Task.Factory.StartNew(new Action(() =>
            {
                MainService.Instance.Login(user, password, domain);
            }));
        }

        /// ######################################################################
        private void btnLoginCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel closes the dialog with false. A login task that has already started is not
            // stopped by this.
            CloseDialog(false);
        }

        /// ######################################################################
        private void CloseDialog(bool result)
        {
            // The Closed handler removes these handlers again. Removing a delegate that is not
            // subscribed has no effect.
            MainService.Instance.SessionCreated -= this.MainService_SessionCreated;
            MainService.Instance.LoginFailed -= this.MainService_LoginFailed;

            // Setting DialogResult requires the window to have been opened with ShowDialog.
            DialogResult = result;
            Close();
        }
                
        /// ######################################################################
        // extend the window to being able to move the window by grab the login-middle-bar
        private void loginGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button to be down, which this MouseLeftButtonDown
            // handler ensures.
            DragMove();
        }

    }

}
