/*
 * Shows the privileges dialog as a window owned by the caller's enclosing window, and removes its
 * minimize and maximize boxes once loaded. The constructor sets the owner and data context and
 * hooks OnLoaded, where the native style change is made.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using QuaneniaSoftware.Windows.Media;
using System.Runtime.InteropServices;
using Zalvarex.ControlCenter.Services.Logger;

namespace Zalvarex.ControlCenter.Client.Dialogs.Privileges
{
   /// <summary>
   /// Interaktionslogik für PrivilegesDialog.xaml
   /// </summary>
   public partial class PrivilegesDialog : Window
   {      
      /// <summary>
      /// Index for GetWindowLong/SetWindowLong that selects the window's style word.
      /// </summary>
      private const int GWL_STYLE = -16;

      [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

     
        #region Constructor

      public PrivilegesDialog(DependencyObject parent)
        {
            this.InitializeComponent();

            // The result is cast with as, so anything other than a Window leaves Owner unset.
            var parentWindow = parent.GetAncestor(typeof(Window)) as Window;
            if (parentWindow != null)
            {
               Owner = parentWindow;
            }

            // XAML bindings resolve against the dialog's own properties.
            DataContext = this;

            this.Loaded += new RoutedEventHandler(OnLoaded);

        }

        #endregion

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            
            // Done on Loaded because the handle is zero until the window's source exists; reading
            // then rewriting the style keeps every other bit.
            IntPtr DaemonHandle = new WindowInteropHelper(this).Handle;
            //Es werden die Minimieren- und Maximieren-Schaltflächen deaktiviert, weil die Fenstergröße hier nicht verändert werden darf
            SetWindowLong(DaemonHandle, GWL_STYLE, GetWindowLong(DaemonHandle, GWL_STYLE) & ~0x20000 & ~0x10000);

        }

    }
}
