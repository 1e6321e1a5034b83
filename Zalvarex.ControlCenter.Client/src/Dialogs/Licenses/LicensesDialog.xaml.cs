/*
 * Window that, once loaded, removes two bits from its native Win32 window style through
 * GetWindowLong and SetWindowLong. It is also made owned by the nearest enclosing Window of the
 * given element, if there is one, and binds to itself as DataContext.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using QuaneniaSoftware.Windows.Media;

namespace Zalvarex.ControlCenter.Client.Dialogs.Licenses {

    /// <summary>
    /// Interaction logic for LicensesDialog.xaml
    /// </summary>
    public partial class LicensesDialog : Window {
        /// <summary>
        /// Index passed to GetWindowLong and SetWindowLong to read and write the window's style
        /// value.
        /// </summary>
        private const int GWL_STYLE = -16;
        
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        public LicensesDialog(DependencyObject parent) {
            this.InitializeComponent();
            
            Window window = (Window) VisualTreeHelperExtended.GetAncestor(parent, typeof(Window));
            if (window != null) {
                this.Owner = window;
            }

            this.DataContext = this;

            // The style change waits for Loaded because WindowInteropHelper.Handle is only nonzero
            // once the native window exists.
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        private void OnLoaded(object sender, RoutedEventArgs e) {
            var helper = new WindowInteropHelper(this);
            // Reads the current style, clears bits 0x00020000 and 0x00010000, keeps all other bits
            // and writes the result back to the same window.
            SetWindowLong(helper.Handle, GWL_STYLE, GetWindowLong(helper.Handle, GWL_STYLE) & ~(0x00020000) & ~(0x00010000));
        }
    }
}
