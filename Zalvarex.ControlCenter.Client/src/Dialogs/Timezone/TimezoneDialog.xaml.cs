/*
 * Lets the user choose between the local time zone and one picked from the system list, and writes
 * the choice to the shared CurrentTimezone instance. The constructor sets the owner, copies the
 * stored setting into the checkbox and list, and hooks OnLoaded. OnLoaded removes the minimize and
 * maximize boxes once the window handle exists. Only OkClick writes to CurrentTimezone, so closing
 * any other way leaves the setting unchanged.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using Zalvarex.ControlCenter.Client.Dialogs;
using Zalvarex.ControlCenter.Client.Model;
using System.Windows.Interop;
using QuaneniaSoftware.Windows.Media;

namespace Zalvarex.ControlCenter.Client.Dialogs.Timezone
{
   /// <summary>
   /// Interaktionslogik für TimezoneDialog.xaml
   /// </summary>
   public partial class TimezoneDialog : Window
   {
      public static readonly DependencyProperty LocalTimezoneProperty = DependencyProperty.Register(
         "LocalTimezone", typeof(TimeZoneInfo), typeof(CurrentTimezone)
         , new UIPropertyMetadata(TimeZoneInfo.Local));

      private const int GWL_STYLE = -16;

      [DllImport("user32.dll", SetLastError = true)]
      static extern int GetWindowLong(IntPtr hWnd, int nIndex);
      [DllImport("user32.dll")]
      static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

      /// <summary>
      /// Gets or sets the local timezone.
      /// </summary>
      public TimeZoneInfo LocalTimezone
      {
         get { return (TimeZoneInfo)GetValue(LocalTimezoneProperty); }
         private set { SetValue(LocalTimezoneProperty, value); }
      }


        #region Constructor

      public TimezoneDialog(DependencyObject parent)
        {
            this.InitializeComponent();

            var parentWindow = parent.GetAncestor(typeof(Window)) as Window;
            if (parentWindow != null)
            {
               Owner = parentWindow;
            }

            DataContext = this;

                // A checked box means a non-local zone, so its state is the inverse of
                // UseLocalTimezone.
                useOtherCheckBox.IsChecked = !CurrentTimezone.Instance.UseLocalTimezone;
                // The system zones are loaded before the stored zone is selected among them.
                _timezones.ItemsSource = TimeZoneInfo.GetSystemTimeZones();
                _timezones.SelectedItem = CurrentTimezone.Instance.TimeZoneInfo;

            this.Loaded += new RoutedEventHandler(OnLoaded);

        }

        #endregion


      private void OkClick(object sender, RoutedEventArgs e)
      {
         // If the box is checked, the selected zone is stored; the as cast yields null when
         // nothing is selected. If it is unchecked, only the UseLocalTimezone flag is set.
         if (useOtherCheckBox.IsChecked.Value)
         {
            CurrentTimezone.Instance.TimeZoneInfo = _timezones.SelectedItem as TimeZoneInfo;
         }
         else
         {
            CurrentTimezone.Instance.UseLocalTimezone = true;
         }

         // True tells the ShowDialog caller that the choice was accepted.
         DialogResult = true;
         Close();

        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {

            // This runs here because the handle is only nonzero after loading. Masking the read
            // style clears just the two box bits and keeps the rest.
            IntPtr DaemonHandle = new WindowInteropHelper(this).Handle;
            //Es werden die Minimieren- und Maximieren-Schaltflächen deaktiviert, weil die Fenstergröße hier nicht verändert werden darf
            SetWindowLong(DaemonHandle, GWL_STYLE, GetWindowLong(DaemonHandle, GWL_STYLE) & ~0x20000 & ~0x10000);

        }

    }
}
