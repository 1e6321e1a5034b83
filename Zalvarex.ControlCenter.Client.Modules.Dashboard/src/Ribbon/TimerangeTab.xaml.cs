/*
 * Lets the user choose the time window a DashboardView displays, and passes that window to the
 * view in UTC through a shared Timerange object. A mode combo box holds day, week, month, quarter,
 * year and custom range objects, and year, month, day, week and quarter list boxes select the
 * period. A range slider narrows the window further. Each narrowed window is kept on a stack of
 * ZoomRange entries, which zoom-out pops and zoom-none clears. Slider and list changes restart a
 * timer, and when it fires UpdateView pushes the result to the dashboard view on the UI thread.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Globalization;

using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;

using Zalvarex.ControlCenter.Client.Utility;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Services.Logger;
using Zalvarex.ControlCenter.Client.Components.IF;

using CustomTimeRange = Zalvarex.ControlCenter.Client.Modules.Dashboard.Ribbon.CustomTimeRange;

using ListBox = System.Windows.Controls.ListBox;
using ComboBox = QuaneniaSoftware.Windows.Controls.Ribbon.Controls.ComboBox;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Ribbon
{

    /// <summary>
    /// Interaction logic for TimeRangeTab.xaml
    /// </summary>    
    public partial class TimerangeTab : Tab, INotifyPropertyChanged
    {

        #region Constructor

        /// <summary>
        /// The order matters here: StartTime and EndTime are set while _timerange is still null, so
        /// their setters skip the UTC copy. The Timerange and Timeslider are then built from those
        /// values and handed to the dashboard view before the XAML controls exist.
        /// </summary>
        public TimerangeTab(DashboardView dashboardView)
        {
            _dashboardView = dashboardView;

            this.DataContext = this;
            // Subscribes for the life of the control; OnTimeZoneChanged refreshes the offset label
            // and resends the range in the new zone.
            CurrentTimezone.Instance.TimeZoneChanged += OnTimeZoneChanged;

            // The initial window is local midnight today through midnight tomorrow, exactly one
            // day.
            StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            EndTime   = StartTime + new TimeSpan(1, 0, 0, 0);

            // must be set after time is initialized
            _timerange = new Timerange()
            {
                StartTime = StartTime,
                EndTime   = EndTime,
                TimeZone  = CurrentTimezone.Instance.TimeZoneInfo
            };
            _timeslider = new Timeslider() 
            {
                PointInTime        = StartTime,
                ShowPointInTime    = false
            };
            _dashboardView.Timerange = _timerange;
            _dashboardView.Timeslider = _timeslider;
            _dashboardView.ZoomChanged += OnZoomChanged;

            InitializeComponent();

            // Init Timecontrol Comboboxes
            int currentYear = DateTime.Now.Year;
            // Offers thirty years, from ten years back to nineteen years ahead; for a current year
            // of 2020 that is 2010 through 2039.
            for (int y = currentYear - 10; y < currentYear + 20; y++)
            { // Years
                yearListBox.Items.Add(y);
            }
            for (int m = 1; m <= 12; m++)
            { // Months
                // Month entries are always English abbreviations, whatever the UI culture is, and
                // the month is identified by its index (0 to 11), not by its text.
                monthListBox.Items.Add(CultureInfo.GetCultureInfo("en-US").DateTimeFormat.GetAbbreviatedMonthName(m));
            }
            // Starts with 31 days; UpdateDayCtrl later trims or extends this list to fit the
            // selected month.
            for (int d = 1; d <= 31; d++)
            { // Days
                dayListBox.Items.Add(d);
            }
            for (int w = 1; w <= 53; w++)
            { // Week of year
                weekListBox.Items.Add(w);
            }

            yearListBox.SelectedItem = currentYear;
            monthListBox.SelectedIndex = DateTime.Now.Month - 1;
            dayListBox.SelectedItem = DateTime.Now.Day;
            CultureInfo ci = CultureInfo.CurrentCulture;
            DayOfWeek fdow = ci.DateTimeFormat.FirstDayOfWeek;
            CalendarWeekRule cwr = ci.DateTimeFormat.CalendarWeekRule;
            // The week number uses the current culture's first day of week and week rule, so it
            // can differ from the ISO week for the same date.
            weekListBox.SelectedItem = ci.Calendar.GetWeekOfYear(DateTime.Now, cwr, fdow);

            for (int q = 1; q <= 4; q++)
            {   // Quarters of year
                quarterListBox.Items.Add(q);
            }
            // Integer division maps months to quarters: May gives (5 - 1) / 3 + 1 = 2, and
            // December gives (12 - 1) / 3 + 1 = 4.
            quarterListBox.SelectedItem = (DateTime.Now.Month - 1) / 3 + 1;

            // Runs the mode handler once by hand, with a null event argument, so that the modified
            // flag, day list and zoom state are set up before the user interacts.
            OnModusChanged(CBModus, null);

            ValueLastX.ValueChanged += new EventHandler<PropertyChangedRoutedEventArgs<int?>>(OnLastValueChanged);

            // TS Navigation
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.TimeSpanNavigateToday,
                                                        new ExecutedRoutedEventHandler(TimeSpanNavigateToday_Executed),
                                                        new CanExecuteRoutedEventHandler(TimeSpanNavigateToday_CanExecute)));

            // Refresh TimeRange
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.TimeRangeRefresh,
                                                        new ExecutedRoutedEventHandler(TimeRangeRefresh_Executed),
                                                        new CanExecuteRoutedEventHandler(TimeRangeRefresh_CanExecute)));

            this.CommandBindings.Add(new CommandBinding(DashboardCommands.TimeRangeZoomIn,
                                                        new ExecutedRoutedEventHandler(TimeRangeZoomIn_Executed),
                                                        new CanExecuteRoutedEventHandler(TimeRangeZoomIn_CanExecute)));

            this.CommandBindings.Add(new CommandBinding(DashboardCommands.TimeRangeZoomOut,
                                                        new ExecutedRoutedEventHandler(TimeRangeZoomOut_Executed),
                                                        new CanExecuteRoutedEventHandler(TimeRangeZoomOut_CanExecute)));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.TimeRangeZoomNone,
                                                        new ExecutedRoutedEventHandler(TimeRangeZoomNone_Executed),
                                                        new CanExecuteRoutedEventHandler(TimeRangeZoomNone_CanExecute)));


            // The insertion order fixes the indices that other code tests: 0 to 4 are the period
            // units, and 5 is the free custom range.
            CBModus.Items.Add(new DayTimeRange());
            CBModus.Items.Add(new WeekTimeRange());
            CBModus.Items.Add(new MonthTimeRange());
            CBModus.Items.Add(new QuarterTimeRange());
            CBModus.Items.Add(new YearTimeRange());
            CBModus.Items.Add(new Modules.Dashboard.Ribbon.CustomTimeRange());
            CBModus.SelectedIndex = 0;

            // make sure databindings are set
            _refreshButton.DataContext = this;
            SelRangeStart.DataContext = this;
            SelRangeEnd.DataContext = this;

            // The slider covers 0 to SLIDERLENGTH, and its selection starts out covering the whole
            // span, which means no zoom.
            _rangeSlider.RangeStart = 0;
            _rangeSlider.RangeStop = SLIDERLENGTH;
            _rangeSlider.RangeStartSelected = 0;
            _rangeSlider.RangeStopSelected = SLIDERLENGTH;
            _rangeSlider.MaxWidth = 350;
            // The refresh timer stays stopped until slider or list activity restarts it through
            // ResetTimer.
            _refreshtimer.Elapsed += _refreshtimer_Elapsed;
            _refreshtimer.Stop();
        }

        /// <summary>
        /// Slider positions run from 0 to SLIDERLENGTH over the whole StartTime–EndTime span.
        /// </summary>
        const long  SLIDERLENGTH    = 100000000L;
        /// <summary>
        /// Interval in milliseconds for the delayed refresh after a slider change; list box changes
        /// use 3000 instead.
        /// </summary>
        const double TIMERDURATION  = 2000; // 2 sec
        /// <summary>
        /// Static, so every TimerangeTab instance shares it. While it is false, GetCurrentRange
        /// returns the top zoom entry and never pushes a new one.
        /// </summary>
        private static bool _allowRangeCreate = true;
        #endregion // Constructor

        #region Fields

        private DashboardView _dashboardView;
        private Timerange _timerange;
        /// <summary>
        /// Set while NavigateToday rewrites the list boxes, so that OnListBoxSelectionChanged does
        /// not treat those programmatic selections as user input.
        /// </summary>
        private bool _internalUpdate;
        private bool _isModified;
        private string _utcOffsetInfo;
        private Timeslider _timeslider;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why the elapsed
        /// handler marshals its work to the Dispatcher.
        /// </summary>
        private System.Timers.Timer _refreshtimer = new System.Timers.Timer(TIMERDURATION);

        #endregion // Fields

        #region Executioner

        void TimeSpanNavigateToday_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The flag is raised only around NavigateToday, so selection events fired by its list
            // box updates skip the recalculation path.
            _internalUpdate = true;
            NavigateToday();
            _internalUpdate = false;
            e.Handled = true;
        }

        void TimeSpanNavigateToday_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled for the first five modes, which are period units and can jump to today;
            // index 5, the custom range, has no "today" to go to.
            if (CBModus.SelectedIndex < 5)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        void TimeRangeZoomIn_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        void TimeRangeZoomIn_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Removes one zoom level and restores the window that the level below it recorded.
        /// </summary>
        void TimeRangeZoomOut_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // reset rangeSlider
            ZoomOut();
            e.Handled = true;
        }

        void TimeRangeZoomOut_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A top entry that is not yet valid is a pending slider selection that has never been
            // applied, so it does not count as a zoom level that can be undone. Example: a stack
            // of one invalid entry gives a count of 0, and the command is disabled.
            int count = _zoomStack.Count;

            if (_zoomStack.Count > 0)
            {
                ZoomRange zr = (ZoomRange)_zoomStack.Peek();
                if (zr.IsValid == false)
                    count = _zoomStack.Count - 1;
            }

            e.CanExecute = (count > 0);
        }

        /// <summary>
        /// Drops every zoom level at once and returns to the full StartTime to EndTime window.
        /// </summary>
        void TimeRangeZoomNone_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // reset rangeSlider
            StopZoom();
            e.Handled = true;
        }

        void TimeRangeZoomNone_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            int count = _zoomStack.Count;

            if (_zoomStack.Count > 0)
            {
                ZoomRange zr = (ZoomRange)_zoomStack.Peek();
                if (zr.IsValid == false)
                    count = _zoomStack.Count - 1;
            }

            e.CanExecute = (count > 0);
        }

        void TimeRangeRefresh_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Sends the current (possibly zoomed) window immediately instead of waiting for the
            // timer, and clears the modified flag.
            UpdateView(CurrentTimezone.Instance.TimeZoneInfo);
            IsModified = false;
            e.Handled = true;
        }

        void TimeRangeRefresh_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        #endregion // Executioner

        #region Properties

        /// <summary>
        /// The metadata default DateTime.Now is evaluated once, when the property is registered,
        /// and not per instance.
        /// </summary>
        public static readonly DependencyProperty StartTimeProperty =
            DependencyProperty.Register("StartTime", typeof(DateTime),
            typeof(TimerangeTab), new FrameworkPropertyMetadata(DateTime.Now, OnStartTimeChanged));

        /// <summary>
        /// Setting the value always stores local-kind time. Local values pass through unchanged,
        /// Unspecified values are read as local, and Utc values are converted to local.
        /// </summary>
        public DateTime StartTime
        {
            get { return (DateTime)GetValue(StartTimeProperty); }
            set
            {
                // Fallback for a Kind outside the three handled cases.
                DateTime newStart = DateTime.Now;

                if (value.Kind == DateTimeKind.Local) //ToLocalTime
                { 
                    newStart = value;
                }
                else if (value.Kind == DateTimeKind.Unspecified)
                { 
                    newStart = TimeZoneInfo.ConvertTime(value, TimeZoneInfo.Local);
                }
                else if (value.Kind == DateTimeKind.Utc)
                { 
                    newStart = TimeZoneInfo.ConvertTimeFromUtc(value, TimeZoneInfo.Local);
                }

                // A Local value equal to the stored one raises no change callback. A converted
                // Unspecified or Utc value may differ, causing one more round through
                // OnStartTimeChanged, which then ends.
                SetValue(StartTimeProperty, newStart);
                if (_timerange != null)
                {
                    // Converting into the selected zone and back to UTC keeps the same instant, so
                    // _timerange receives the UTC form of newStart.
                    DateTime toCTZ = TimeZoneInfo.ConvertTime(newStart, CurrentTimezone.Instance.TimeZoneInfo);
                    DateTime toUTC = TimeZoneInfo.ConvertTimeToUtc(toCTZ, CurrentTimezone.Instance.TimeZoneInfo);
                    _timerange.StartTime = toUTC;
                }
            }
        }

        public static readonly DependencyProperty EndTimeProperty =
            DependencyProperty.Register("EndTime", typeof(DateTime),
            typeof(TimerangeTab), new FrameworkPropertyMetadata(DateTime.Now, OnEndTimeChanged));

        /// <summary>
        /// Mirrors StartTime: the stored value is always local kind, and once _timerange exists it
        /// gets the same instant in UTC.
        /// </summary>
        public DateTime EndTime
        {
            get { return (DateTime)GetValue(EndTimeProperty); }
            set
            {
                DateTime newEnd = DateTime.Now;

                if (value.Kind == DateTimeKind.Local) //ToLocalTime
                {
                    newEnd = value;
                }
                else if (value.Kind == DateTimeKind.Unspecified)
                { 
                    newEnd = TimeZoneInfo.ConvertTime(value, TimeZoneInfo.Local);
                }
                else if (value.Kind == DateTimeKind.Utc)
                {
                    newEnd = TimeZoneInfo.ConvertTimeFromUtc(value, TimeZoneInfo.Local);
                }

                // As with StartTime, a changed value re-enters this setter once through
                // OnEndTimeChanged before it settles.
                SetValue(EndTimeProperty, newEnd);
                if (_timerange != null)
                {
                    DateTime toCTZ = TimeZoneInfo.ConvertTime(newEnd, CurrentTimezone.Instance.TimeZoneInfo);
                    DateTime toUTC = TimeZoneInfo.ConvertTimeToUtc(toCTZ, CurrentTimezone.Instance.TimeZoneInfo);
                    _timerange.EndTime = toUTC;
                }
            }
        }

        public Timeslider Timeslider
        {
            get { return _timeslider; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public bool IsModified
        {
            get
            {
                return _isModified;
            }
            set
            {
                _isModified = value;
                OnPropertyChanged("IsModified");
            }
        }

        /// <summary>
        /// Shows the top zoom entry's start when a zoom level exists, including a pending one;
        /// otherwise it shows the base StartTime. It uses current-culture formatting.
        /// </summary>
        public String RangeSelStart
        {
            get
            {
                if (_zoomStack.Count > 0)
                {
                    DateTime dt = ((ZoomRange)_zoomStack.Peek()).ZoomStart;
                    return dt.ToString();
                }

                return StartTime.ToString();
            }
        }

        /// <summary>
        /// Counterpart of RangeSelStart for the window's end.
        /// </summary>
        public String RangeSelEnd
        {
            get
            {
                if (_zoomStack.Count > 0)
                {
                    DateTime dt = ((ZoomRange)_zoomStack.Peek()).ZoomEnd;
                    return dt.ToString();
                }

                return EndTime.ToString();
            }
        }

        /// <summary>
        /// Formatted as days.hours:minutes:seconds. A full one-day window shows "01.00:00:00", and
        /// a six-hour zoom shows "00.06:00:00". Days beyond 99 still print all their digits.
        /// </summary>
        public String RangeWidth
        {
            get
            {
                TimeSpan ts = EndTime - StartTime;
                if (_zoomStack.Count > 0)
                {
                    ZoomRange zr = (ZoomRange)_zoomStack.Peek();
                    ts = zr.ZoomEnd - zr.ZoomStart;
                }
                return String.Format("{0:dd\\.hh\\:mm\\:ss}", ts);
            }
        }

        public string UtcOffsetInfo
        {
            get { return _utcOffsetInfo; }
            set
            {
                _utcOffsetInfo = value;
                OnPropertyChanged("UtcOffsetInfo");
            }
        }

        #endregion // Properties


        /// <summary>
        /// An instance copy of the month lengths. UpdateDayCtrl rewrites February's entry (index 1)
        /// to 28 or 29 for the year it is given.
        /// </summary>
        private int[] MONTHLENGTHS = new int[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        /// <summary>
        /// Holds ZoomRange entries, newest on top. Each entry records the base window
        /// (RangeStart/RangeEnd) and the zoomed window (ZoomStart/ZoomEnd). IsValid marks whether
        /// the entry has been applied to the dashboard.
        /// </summary>
        private System.Collections.Stack _zoomStack = new System.Collections.Stack();

        #region Events

        private void OnRangeChanged(object sender, RangeSelectionChangedEventArgs e)
        {           
            // The timer restarts even when the selection is rejected below, so a refresh still
            // follows two seconds after the last movement.
            ResetTimer(TIMERDURATION);

            // A selection whose start is past its stop is left unhandled and is not turned into a
            // zoom window.
            if (e.NewRangeStart > e.NewRangeStop)
            {
                e.Handled = false;
                return;
            }
            IsModified = true;
            RecalcRange();
        }

        private void OnModusChanged(object sender, SelectionChangedEventArgs e)
        {
            IsModified = true;
            // Items and Modus come from the Tab base class; they are used here to rebuild the
            // tab's item list on each mode change.
            Items.Clear();
            Items.Insert(0, Modus);
            
            ComboBox cb = sender as ComboBox;
            // Null when the combo box has no selection yet, as in the constructor's early call,
            // and then the range setup below is skipped.
            TimeRange tr = cb.SelectedItem as TimeRange;

            if (tr != null)
            {
                // The mode object starts from the current window, adjusts it in Init, and the
                // result is written back through the setters so that _timerange follows.
                tr.StartTime = StartTime;
                tr.EndTime = EndTime;
                tr.Init(this);
                StartTime = tr.StartTime;
                EndTime = tr.EndTime;

                // Init TC ...
                TimeRangeUnit tru = tr as TimeRangeUnit;
                if (tru != null)
                {
                    tru.UpdateTimeControl(yearListBox,
                                            monthListBox,
                                            dayListBox,
                                            weekListBox,
                                            quarterListBox);
                }
                else
                { // Deactivate TC, if it's a user ranges
                    // A custom range is not tied to a calendar period, so all five period
                    // selectors are hidden.
                    yearListBox.Visibility      = Visibility.Collapsed;
                    monthListBox.Visibility     = Visibility.Collapsed;
                    dayListBox.Visibility       = Visibility.Collapsed;
                    weekListBox.Visibility      = Visibility.Collapsed;
                    quarterListBox.Visibility   = Visibility.Collapsed;
                }
            }

            // Fits the day list to the month of the new StartTime only when the day selector is
            // shown.
            if (dayListBox.Visibility == Visibility.Visible)
            {
                UpdateDayCtrl(StartTime.Year, StartTime.Month);
            }
            // A mode change discards every zoom level and sends the new full window to the
            // dashboard.
            StopZoom();
        }

        private void OnPointInTimeChecked(object sender, RoutedEventArgs e)
        {     
            Timeslider.ShowPointInTime = true;
            // After the flag changes, the same Timeslider object is handed back to the dashboard
            // view.
            _dashboardView.Timeslider = Timeslider;
        }
        
        private void OnPointInTimeUnchecked(object sender, RoutedEventArgs e)
        {
            Timeslider.ShowPointInTime = false;
            _dashboardView.Timeslider = Timeslider;
        }

        /// <summary>
        /// The dashboard reports a zoom in UTC. The bounds are converted to wall-clock time in the
        /// selected zone and labelled Local, to match how StartTime and EndTime are handled.
        /// </summary>
        private void OnZoomChanged(object sender, Zoom e)
        {
            DateTime localST = TimeZoneInfo.ConvertTimeFromUtc(e.StartTime, CurrentTimezone.Instance.TimeZoneInfo);
            DateTime localStartT = new DateTime(localST.Year,localST.Month, localST.Day, localST.Hour, localST.Minute, localST.Second, DateTimeKind.Local);

            DateTime localET = TimeZoneInfo.ConvertTimeFromUtc(e.EndTime, CurrentTimezone.Instance.TimeZoneInfo);
            DateTime localEndT = new DateTime(localET.Year, localET.Month, localET.Day, localET.Hour, localET.Minute, localET.Second, DateTimeKind.Local);

            // Reuses a pending top entry, or pushes a new one when the top is already applied or
            // the stack is empty. The entry is then filled and marked applied.
            ZoomRange zr = GetCurrentRange();
            zr.ZoomStart = localStartT;
            zr.ZoomEnd = localEndT;
            zr.IsValid = true;
            
            // Moving the slider to match the zoom may raise range events; with the flag off, those
            // reuse this entry instead of stacking another one.
            _allowRangeCreate = false;
            UpdateSliderControl(zr);
            _allowRangeCreate = true;

            OnPropertyChanged("RangeSelStart");
            OnPropertyChanged("RangeSelEnd");
            OnPropertyChanged("RangeWidth");

            // Sends the window straight away; this also stops any pending timer refresh.
            UpdateView(CurrentTimezone.Instance.TimeZoneInfo);
        }

        private void OnLastValueChanged(object sender, PropertyChangedRoutedEventArgs<int?> e)
        {
            switch (CBModus.SelectedIndex)
            { 
                // Indices 6 and 7 are for "last X hours" and "last X days" modes. Example: X = 3
                // at index 6 sets the window to the three hours ending now.
                case 6: // LastXH
                        StartTime = DateTime.Now.AddHours(-1 * Convert.ToDouble(ValueLastX.Value));
                        EndTime = DateTime.Now;
                        break;
                case 7: // LastXD
                        StartTime = DateTime.Now.AddDays(-1 * Convert.ToDouble(ValueLastX.Value));
                        EndTime = DateTime.Now;
                        break;
            }
        }

        private void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // List changes wait three seconds before refreshing, a little longer than slider
            // changes, so that several selections can be made in turn.
            ResetTimer(3000);
            if (_internalUpdate == false)
            {
                if (sender == monthListBox || sender == yearListBox)
                {
                    // A year or month change first fits the day list, so that, for example, day 31
                    // disappears when February is picked.
                    UpdateDayCtrl((int)(yearListBox.SelectedItem), monthListBox.SelectedIndex + 1);
                }
                TimeRangeUnit tru = CBModus.SelectedItem as TimeRangeUnit;

                if (tru != null)
                {
                    // The unit is seeded with the current window and then recomputes it from the
                    // list selections.
                    tru.StartTime = StartTime;
                    tru.EndTime = EndTime;
                    tru.UpdateTimeControl(yearListBox,
                                          monthListBox,
                                          dayListBox,
                                          weekListBox,
                                          quarterListBox);
                    // when listbox update with join condition time is not correct
                    if (tru.StartTime > DateTime.Now)
                    {
                        ((ListBox)sender).SelectedItem = e.RemovedItems[0];
                    }
                    else
                    {
                        // The new period becomes the base window, and RecalcRange maps the current
                        // slider selection onto it.
                        StartTime = tru.StartTime;
                        EndTime = tru.EndTime;
                        RecalcRange();
                    }
                }
            }
            // Set even for programmatic changes made under _internalUpdate.
            IsModified = true;
        }

        private void OnTimeZoneChanged(object sender, TimeZoneChangedEventArgs e)
        {
            // The offset ignores daylight saving, and its hours carry a sign only when negative.
            // For example, +5:30 gives "UTC5:30" and -3:30 gives "UTC-3:30".
            UtcOffsetInfo = String.Format("UTC{0}:{1:mm}", e.TimeZoneInfo.BaseUtcOffset.Hours, e.TimeZoneInfo.BaseUtcOffset);
            UpdateView(e.TimeZoneInfo);
        }


        /// <summary>
        /// Routes changes made through the dependency property system, such as bindings, back
        /// through the CLR setter so that _timerange stays in step.
        /// </summary>
        private static void OnEndTimeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            TimerangeTab tr = source as TimerangeTab;
            tr.EndTime = (DateTime)e.NewValue;
        }

        private static void OnStartTimeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            TimerangeTab tr = source as TimerangeTab;
            tr.StartTime = (DateTime)e.NewValue;
        }

        private void _refreshtimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopped first so that a slow update does not overlap a second tick; UpdateView also
            // disables the timer.
            _refreshtimer.Stop();
            // The timer thread cannot touch WPF objects, so the update runs synchronously on the
            // UI dispatcher.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => 
            {
                UpdateView(CurrentTimezone.Instance.TimeZoneInfo);
                IsModified = false;
            }));
        }
        #endregion // Events


        #region PublicMethods

        /// <summary>
        /// Sends either the top zoom entry, if there is one, or the base window to the dashboard.
        /// The wall-clock fields are read as time in the current selected zone and converted to
        /// UTC. Seconds are kept and sub-second parts are dropped.
        /// </summary>
        public void UpdateView(TimeZoneInfo tzi)
        {
            _refreshtimer.Enabled = false;
            try
            {
                if (_zoomStack.Count > 0)
                {
                    ZoomRange zr = _zoomStack.Peek() as ZoomRange;
                    // Sending an entry marks it applied, so the next slider movement pushes a new
                    // zoom level instead of editing this one.
                    zr.IsValid = true;
                    _timerange.TimeZone = tzi;

                    // Rebuilding the value with Unspecified kind lets ConvertTimeToUtc read it in
                    // the selected zone. A Local kind would not match a zone other than the
                    // machine's own.
                    DateTime localStartT = new DateTime(zr.ZoomStart.Year, zr.ZoomStart.Month, zr.ZoomStart.Day, zr.ZoomStart.Hour, zr.ZoomStart.Minute, zr.ZoomStart.Second, DateTimeKind.Unspecified);
                    DateTime localZoomStart = TimeZoneInfo.ConvertTimeToUtc(localStartT, CurrentTimezone.Instance.TimeZoneInfo);

                    DateTime localEndT = new DateTime(zr.ZoomEnd.Year, zr.ZoomEnd.Month, zr.ZoomEnd.Day, zr.ZoomEnd.Hour, zr.ZoomEnd.Minute, zr.ZoomEnd.Second, DateTimeKind.Unspecified);
                    DateTime localZoomEnd = TimeZoneInfo.ConvertTimeToUtc(localEndT, CurrentTimezone.Instance.TimeZoneInfo);

                    _timerange.StartTime = localZoomStart;
                    _timerange.EndTime = localZoomEnd;
                    // The same Timerange object is reassigned after it is mutated, which hands the
                    // updated values back to the dashboard view.
                    _dashboardView.Timerange = _timerange;
                }
                else
                {
                    _timerange.TimeZone = tzi;

                    DateTime localST = new DateTime(StartTime.Year, StartTime.Month, StartTime.Day, StartTime.Hour, StartTime.Minute, StartTime.Second, DateTimeKind.Unspecified);
                    DateTime localStartT = TimeZoneInfo.ConvertTimeToUtc(localST, CurrentTimezone.Instance.TimeZoneInfo);

                    DateTime localET = new DateTime(EndTime.Year, EndTime.Month, EndTime.Day, EndTime.Hour, EndTime.Minute, EndTime.Second, DateTimeKind.Unspecified);
                    DateTime localEndT = TimeZoneInfo.ConvertTimeToUtc(localET, CurrentTimezone.Instance.TimeZoneInfo);
                   
                    _timerange.StartTime = localStartT;
                    _timerange.EndTime = localEndT;
                    _dashboardView.Timerange = _timerange;
                }
            }
            catch (Exception ex)
            {
                // A conversion or dashboard failure is logged and swallowed, and the window the
                // dashboard had before stays in place.
                Logger.Instance.Exception(ex);
            }
        }
        #endregion // PublicMethods


        #region Privates

        /// <summary>
        /// Only period units can jump to today. In custom mode the window is left unchanged.
        /// </summary>
        private void NavigateToday()
        {
            TimeRangeUnit tu = CBModus.SelectedItem as TimeRangeUnit;
            if (tu != null)
            {
                tu.NavigateToday();
                tu.InitTimeControl(yearListBox,
                                   monthListBox,
                                   dayListBox,
                                   weekListBox,
                                   quarterListBox);
                StartTime = tu.StartTime;
                EndTime   = tu.EndTime;
            }
        }

        /// <summary>
        /// The caller is expected to have checked TimeRangeZoomOut_CanExecute; Pop on an empty
        /// stack throws.
        /// </summary>
        private void ZoomOut()
        {
            _zoomStack.Pop();

            // Keeps the slider repositioning below from pushing a fresh zoom entry.
            _allowRangeCreate = false;

            TimeRangeUnit tu = CBModus.SelectedItem as TimeRangeUnit;

            if (_zoomStack.Count > 0)
            {
                ZoomRange zr = _zoomStack.Peek() as ZoomRange;
                if (zr != null)
                { 
                    // Assigns only on change, which avoids a needless pass through the setter's
                    // conversions and dependency property callbacks.
                    if (StartTime != zr.RangeStart)
                    {
                        StartTime = zr.RangeStart;
                    }
                    if (EndTime != zr.RangeEnd)
                    {
                        EndTime = zr.RangeEnd;
                    }
                    // reset timecontrol
                    if (tu != null)
                    {
                        tu.StartTime = StartTime;
                        tu.EndTime = EndTime;
                        // InitTimeControl, not UpdateTimeControl, is used here because the base
                        // window may have changed to that of an older zoom level.
                        tu.InitTimeControl(yearListBox, monthListBox, dayListBox, weekListBox, quarterListBox);
                    }
                    // reset slider
                    UpdateSliderControl(zr);
                }
            }
            else
            {
                // reset timecontrol
                if (tu != null)
                {
                    // With no levels left, the selectors are refreshed from the mode's own range,
                    // and the slider is reset to the full span.
                    tu.UpdateTimeControl(yearListBox, monthListBox, dayListBox, weekListBox, quarterListBox);
                }
                // reset RangeSlider
                ResetZoom();
            }

            _allowRangeCreate = true;
            UpdateView(CurrentTimezone.Instance.TimeZoneInfo);
            
            // A restored window counts as applied, since UpdateView has just sent it.
            IsModified = false;

            OnPropertyChanged("RangeSelStart");
            OnPropertyChanged("RangeSelEnd");
            OnPropertyChanged("RangeWidth");
        }

        private void StopZoom()
        {
            TimeRangeUnit tu = CBModus.SelectedItem as TimeRangeUnit;

            if (tu != null)
            {
                tu.UpdateTimeControl(yearListBox, 
                                    monthListBox, 
                                    dayListBox, 
                                    weekListBox, 
                                    quarterListBox);
            }
            // Resets the slider to the full span and clears the stack before UpdateView, so the
            // base window is what gets sent.
            ResetZoom();

            UpdateView(CurrentTimezone.Instance.TimeZoneInfo);
        }

        private void ResetZoom()
        {
            _rangeSlider.RangeStopSelected = SLIDERLENGTH;
            _rangeSlider.RangeStartSelected = 0;
            _zoomStack.Clear();
            OnPropertyChanged("RangeSelStart");
            OnPropertyChanged("RangeSelEnd");
            OnPropertyChanged("RangeWidth");
        }

        /// <summary>
        /// Maps a zoom window onto slider positions relative to the base window. Example: for a
        /// 24-hour base, a zoom starting 6 hours in gives 6/24 × 100000000 = 25000000. A
        /// zero-length base window makes the division undefined.
        /// </summary>
        private void UpdateSliderControl(ZoomRange zr)
        {
            if (zr != null)
            {
                TimeSpan ts = EndTime - StartTime;

                _rangeSlider.RangeStartSelected = (long)(((zr.ZoomStart - StartTime).Ticks * (double)SLIDERLENGTH) / ts.Ticks);
                _rangeSlider.RangeStopSelected = (long)(((zr.ZoomEnd - StartTime).Ticks * (double)SLIDERLENGTH) / ts.Ticks);
            }
        }

        private ZoomRange GetCurrentRange()
        {
            ZoomRange result = null;

            if (_zoomStack.Count > 0)
            {
                ZoomRange zr = _zoomStack.Peek() as ZoomRange;
                if (zr.IsValid && _allowRangeCreate)
                {
                    // The new entry copies the base window into both pairs of bounds; RecalcRange
                    // or OnZoomChanged fills in the zoomed part afterwards.
                    result = new ZoomRange(StartTime, EndTime, StartTime, EndTime);
                    _zoomStack.Push(result);
                }
                else
                {
                    result = zr;
                }
            }
            else if (_allowRangeCreate)
            {
                result = new ZoomRange(StartTime, EndTime, StartTime, EndTime);
                _zoomStack.Push(result);
            }
            return result;
        }

        /// <summary>
        /// The inverse of UpdateSliderControl, turning slider positions into times. Example: a
        /// 24-hour base starting at 00:00 with the selection at 50000000 to 75000000 gives 12:00 to
        /// 18:00.
        /// </summary>
        private void RecalcRange()
        {
            TimeSpan ts = EndTime - StartTime;

            DateTime newStart,
                     newEnd;

            // The tick-based constructor returns Unspecified kind, while StartTime is local. Only
            // the date and time fields matter later in UpdateView.
            newStart = new DateTime(StartTime.Ticks + (long)((double)ts.Ticks * _rangeSlider.RangeStartSelected / SLIDERLENGTH));
            newEnd = new DateTime(StartTime.Ticks + (long)((double)ts.Ticks * _rangeSlider.RangeStopSelected / SLIDERLENGTH));

            ZoomRange zr = GetCurrentRange();
            // Only a pending entry is edited. An applied entry is left as it is, so
            // GetCurrentRange pushes a new one when creation is allowed.
            if (zr != null && zr.IsValid == false)
            {
                zr.RangeStart = StartTime;
                zr.RangeEnd = EndTime;
                zr.ZoomStart = newStart;
                zr.ZoomEnd = newEnd;
            }

            OnPropertyChanged("RangeSelStart");
            OnPropertyChanged("RangeSelEnd");
            OnPropertyChanged("RangeWidth");
        }

        /// <summary>
        /// Fits the day list's length to the month selected in monthListBox, using the year
        /// argument only for the leap-year check.
        /// </summary>
        private void UpdateDayCtrl(int year, int Month)
        {
            if (DateTime.IsLeapYear(year))
            {
                MONTHLENGTHS[1] = 29;
            }
            else
            {
                MONTHLENGTHS[1] = 28;
            }

            // A length of -1 means no month is selected, and then the list is left unchanged.
            if (monthListBox.SelectedIndex != -1 && dayListBox.Items.Count != MONTHLENGTHS[monthListBox.SelectedIndex])
            {
                if (dayListBox.Items.Count > MONTHLENGTHS[monthListBox.SelectedIndex])
                {
                    int saveSI = dayListBox.SelectedIndex;
                    // Removes from the end backwards and moves the saved selection down as its
                    // item disappears. Example: going from 31 days to a 28-day February with day
                    // 31 selected leaves index 27, which is day 28.
                    for (int i = dayListBox.Items.Count - 1; i >= MONTHLENGTHS[monthListBox.SelectedIndex]; i--)
                    {
                        if (saveSI == i)
                            saveSI = i - 1;
                        dayListBox.Items.RemoveAt(i);
                    }
                    dayListBox.SelectedIndex = saveSI;
                }
                else
                    for (int i = dayListBox.Items.Count + 1; i <= MONTHLENGTHS[monthListBox.SelectedIndex]; i++)
                    {
                        dayListBox.Items.Add(i);
                    }
            }
        }

        /// <summary>
        /// Calling Start on a running timer does not reset its countdown, but setting Interval
        /// does, so each call pushes the refresh out to a full interval from now.
        /// </summary>
        private void ResetTimer(double duration)
        {
            _refreshtimer.Interval = duration;
            _refreshtimer.Start();
        }

        protected void OnPropertyChanged(string property)
        {
            // PERF: Initialize a local variable from the Event field to avoid issues with
            // the delegate being set to Nothing at a later time.  This way you don't need
            // to take a lock before firing the event.
            PropertyChangedEventHandler handler = PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion // Privates
    }
}
