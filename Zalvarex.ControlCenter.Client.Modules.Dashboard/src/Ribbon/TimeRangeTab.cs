/*
 * Models the time ranges that a dashboard ribbon tab can show. These are modes (custom, last X
 * hours, last X days) and calendar units (day, week, month, quarter, year), plus ZoomRange, which
 * pairs an outer range with a zoom window. Each Init override first copies StartTime and EndTime
 * from the TimerangeTab, then inserts that tab's controls into its Items after index 0, then
 * recomputes the range. Units keep StartTime at midnight on the unit's first day and EndTime at
 * the start of the next unit. For units, InitTimeControl pushes StartTime into the list boxes,
 * UpdateTimeControl reads the selections back and sets which boxes are visible, and NavigateToday
 * jumps to the unit that contains today.
 */
namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Ribbon
{
    using QuaneniaSoftware.Windows.Controls.Editors;
    using QuaneniaSoftware.Windows.Controls.Ribbon;
    using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
    using Zalvarex.ControlCenter.Client.Modules.Dashboard;
    using Zalvarex.ControlCenter.Client.Modules.Dashboard.Properties;
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Specifies a timerange for a given timeseries
    /// </summary>
    public class TimeRange
    {
        private DateTime _startTime;
        private DateTime _endTime;

        /// <summary>
        /// Gets or sets the start.
        /// </summary>
        /// <value>The start.</value>
        public DateTime StartTime 
        {
            get
            {
                return this._startTime;
            }
            set
            {
                this._startTime = value;
            }
        }


        /// <summary>
        /// Gets or sets the end.
        /// </summary>
        /// <value>The end.</value>
        public DateTime EndTime 
        {
            get
            {
                return this._endTime;
            }
            set
            {
                this._endTime = value;
            }
        }

        /// <summary>
        /// Copies the tab's current start and end as a starting point. Every override calls this
        /// first, then inserts its ribbon items and recomputes the range from these copied values.
        /// </summary>
        public virtual void Init(TimerangeTab trt)
        {
            this.StartTime = trt.StartTime;
            this.EndTime = trt.EndTime;
        }
    }

    /// <summary>
    /// Specifies a TimeRangeUnit for a given timeseries
    /// eg. TimeRunitIsMonth -> future, current, last Month
    /// </summary>
    public abstract class TimeRangeUnit : TimeRange
    {
        protected TimeSpan _span;
        /// <summary>
        /// Moves the range to the unit that contains today's date, with StartTime at midnight on
        /// the unit's first day and EndTime at the start of the next unit.
        /// </summary>
        public abstract void NavigateToday();
        /// <summary>
        /// Reads the user's list box selections into StartTime and EndTime and collapses the boxes
        /// the unit does not use; this is the reverse of InitTimeControl.
        /// </summary>
        public abstract void UpdateTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl);
        /// <summary>
        /// Pushes StartTime into the list box selections so the controls show the current range; it
        /// neither changes visibility nor writes StartTime.
        /// </summary>
        public abstract void InitTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl);
        /// <summary>
        /// Gets a formatted string which holds
        /// some info about this timerange unit.
        /// </summary>
        public abstract string Info { get; }
    }

    /// <summary>
    /// Specifies a TimeRangeMode for a given timeseries
    /// eg. TimeRangeModeIsLast -> Last 2 month, Last 14 Days
    /// </summary>
    public class TimeRangeMode : TimeRange
    {
    }

    /// <summary>
    /// Specifies the Mode "Custom" for a given timeseries
    /// </summary>
    public class CustomTimeRange : TimeRangeMode
    {
        public override string ToString()
        {
            return Resources.IDS_CUSTOM;
        }

        public override void Init(TimerangeTab trt)
        {
            base.Init(trt);
            // Inserting at 1, 2 and 3 in turn places the three items directly after whatever sits
            // at index 0, in this order. The custom mode keeps the copied start and end unchanged.
            trt.Items.Insert(1, trt.CustomTimeRange);
            trt.Items.Insert(2, trt.Slider);
            trt.Items.Insert(3, trt.Refresh);
        }
    }

    /// <summary>
    /// Specifies the Mode "Last X hours" for a given timeseries
    /// </summary>
    public class LastHoursTimeRange : TimeRangeMode
    {
        public override string ToString()
        {
            return Resources.IDS_LAST_X_HOURS;
        }

        public override void Init(TimerangeTab trt)
        {
            base.Init(trt);
            // The LastX value box and FixTimeRange go ahead of the slider and refresh items, so
            // this mode adds four items after index 0 instead of three.
            trt.Items.Insert(1, trt.LastX);
            trt.Items.Insert(2, trt.FixTimeRange);
            trt.Items.Insert(3, trt.Slider);
            trt.Items.Insert(4, trt.Refresh);
            // The window ends now and reaches back the number of hours in ValueLastX, overwriting
            // the copied tab range. For example, a value of 6 at 14:30 gives 08:30 to 14:30.
            this.StartTime = DateTime.Now.AddHours(-1d * Convert.ToDouble(trt.ValueLastX.Value));
            this.EndTime = DateTime.Now;
        }
    }

    /// <summary>
    /// Specifies the Mode "Last X days" for a given timeseries
    /// </summary>
    public class LastDaysTimeRange : TimeRangeMode
    {
        public override string ToString()
        {
            return Resources.IDS_LAST_X_DAYS;
        }

        public override void Init(TimerangeTab trt)
        {
            base.Init(trt);
            trt.Items.Insert(1, trt.LastX);
            trt.Items.Insert(2, trt.FixTimeRange);
            trt.Items.Insert(3, trt.Slider);
            trt.Items.Insert(4, trt.Refresh);
            // Works like the hours mode but counts days. For example, a value of 14 starts at the
            // same clock time fourteen days ago, so the span is not aligned to midnight.
            this.StartTime = DateTime.Now.AddDays(-1d * Convert.ToDouble(trt.ValueLastX.Value));
            this.EndTime = DateTime.Now;
        }
    }

    /// <summary>
    /// Specifies the timerange unit "Day" for a given timeserie
    /// It is specified by 'StartTime' - it overwrites endime
    /// </summary>
    public class DayTimeRange : TimeRangeUnit
    {
        public override void NavigateToday()
        {
            // Starts at midnight today; EndTime is the next midnight, so the range covers exactly
            // one calendar day.
            this.StartTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0);
            this.EndTime = DateTime.Today.AddDays(1);
        }

        public override void UpdateTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl)
        {
            yearCtrl.Visibility = Visibility.Visible;
            monthCtrl.Visibility = Visibility.Visible;
            dayCtrl.Visibility = Visibility.Visible;
            weekCtrl.Visibility = Visibility.Collapsed;
            quarterCtrl.Visibility = Visibility.Collapsed;
            try
            {
                // Month list index 0 is January. The year and day lists are read by item value and
                // must hold boxed int values for the casts to succeed.
                this.StartTime = new DateTime((int)yearCtrl.SelectedItem, monthCtrl.SelectedIndex + 1, (int)dayCtrl.SelectedItem, 0, 0, 0);
                this.EndTime = this.StartTime.AddDays(1);
            }
            catch (Exception e)
            {
                // An impossible date, such as day 31 in a 30-day month, makes the DateTime
                // constructor throw. The message is written to the console, and StartTime and
                // EndTime keep their previous values.
                System.Console.WriteLine(e.Message);
            }
        }

        public override void InitTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl)
        {
            int day = this.StartTime.Day;
            int month = this.StartTime.Month;
            int year = this.StartTime.Year;
            // Day and year are selected by value and month by index, mirroring how
            // UpdateTimeControl reads them back.
            dayCtrl.SelectedItem = day;
            monthCtrl.SelectedIndex = month - 1;
            yearCtrl.SelectedItem = year;
        }

        public override string ToString()
        {
            return Resources.IDS_DAY;
        }

        public override void Init(TimerangeTab trt)
        {
            base.Init(trt);
            trt.Items.Insert(1, trt.FixTimeRange);
            trt.Items.Insert(2, trt.Slider);
            trt.Items.Insert(3, trt.Refresh);
            // Drops the time of day from the copied start so the range runs midnight to midnight.
            // For example, 2024-03-05 17:20 becomes 2024-03-05 00:00 to 2024-03-06 00:00.
            this.StartTime = new DateTime(trt.StartTime.Year, trt.StartTime.Month, trt.StartTime.Day, 0, 0, 0);
            this.EndTime = this.StartTime.AddDays(1);
        }

        public override string Info
        {
            get
            {
                // The dots are literal and the newline splits the label into two lines, e.g.
                // 05.Mar. over 2024 in an English culture; the month abbreviation follows the
                // current culture.
                return this.StartTime.ToString("dd.MMM.\nyyyy");
            }
        }
    }

    /// <summary>
    /// Specifies the timerange unit "Week" for a given timeserie
    /// It is specified by 'StartTime' - it overwrites endime
    /// </summary>
    public class WeekTimeRange : TimeRangeUnit
    {
        public override void NavigateToday()
        {
            // Walks back from today one day at a time until it reaches the culture's first day of
            // week, taking at most six steps. For example, with Monday first and today a Thursday,
            // it stops three days earlier.
            var ci = CultureInfo.CurrentCulture;
            var firstDay = ci.DateTimeFormat.FirstDayOfWeek;
            DateTime date = DateTime.Today;
            while (date.Date.DayOfWeek != firstDay) date=date.AddDays(-1);
            // Rebuilding from date parts drops any time of day; EndTime falls on the same weekday
            // one week later.
            this.StartTime  = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            this.EndTime = this.StartTime.AddDays(7);
        }

        public override void UpdateTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl)
        {
            yearCtrl.Visibility = Visibility.Visible;
            monthCtrl.Visibility = Visibility.Collapsed;
            dayCtrl.Visibility = Visibility.Collapsed;
            weekCtrl.Visibility = Visibility.Visible;
            quarterCtrl.Visibility = Visibility.Collapsed;
            // Week list index 0 stands for week 1, and the year list item must be a boxed int.
            this.StartTime = GetFirstDayOfWeek(weekCtrl.SelectedIndex + 1, (int)yearCtrl.SelectedItem);
            this.EndTime = this.StartTime.AddDays(7);
        }

        public override void InitTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl)
        {
            var ci = CultureInfo.CurrentCulture;
            var firstDay = ci.DateTimeFormat.FirstDayOfWeek;
            var rule = ci.DateTimeFormat.CalendarWeekRule;
            // Computes the week number from the current culture's calendar, week rule and first
            // day of week, the same inputs GetFirstDayOfWeek uses.
            int week = ci.Calendar.GetWeekOfYear(this.StartTime, rule, firstDay);
            yearCtrl.SelectedItem = this.StartTime.Year;
            // Selects by item value, whereas UpdateTimeControl reads SelectedIndex + 1; the two
            // match only when the list holds week numbers in order starting at 1.
            weekCtrl.SelectedItem = week;
        }

        public override string ToString()
        {
            return Resources.IDS_WEEK;
        }

        public override void Init(TimerangeTab trt)
        {
            base.Init(trt);
            trt.Items.Insert(1, trt.FixTimeRange);
            trt.Items.Insert(2, trt.Slider);
            trt.Items.Insert(3, trt.Refresh);
            var ci = CultureInfo.CurrentCulture;
            var firstDay = ci.DateTimeFormat.FirstDayOfWeek;
            // Snaps the copied start back to the culture's first day of week, like NavigateToday
            // but starting from the tab's start instead of today.
            DateTime date = this.StartTime;
            while (date.Date.DayOfWeek != firstDay) date = date.AddDays(-1);
            this.StartTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            this.EndTime = this.StartTime.AddDays(7);
            var rule = ci.DateTimeFormat.CalendarWeekRule;
            int week = ci.Calendar.GetWeekOfYear(this.StartTime, rule, firstDay);
            // Unlike the other units, Init also selects the matching week directly in the tab's
            // week list.
            trt.weekListBox.SelectedItem = week;
        }

        public override string Info
        {
            get
            {
                var ci = CultureInfo.CurrentCulture;
                var firstDay = ci.DateTimeFormat.FirstDayOfWeek;
                var calendar = ci.Calendar;
                var rule = ci.DateTimeFormat.CalendarWeekRule;
                int week = calendar.GetWeekOfYear(this.StartTime, rule, firstDay);
                // The label word is a fixed English string rather than a resource, giving e.g.
                // Week 10 over 2024.
                return string.Format("Week {0}\n{1}", week, this.StartTime.Year);
            }
        }
        private DateTime GetFirstDayOfWeek(int weeknumber, int year)
        {
            // January 10 serves as an anchor. Shifting it by at most six days either way keeps it
            // between January 4 and 16, inside the requested year and in an early week.
            DateTime firstDayInWeek = new DateTime(year, 1, 10);
            var ci = CultureInfo.CurrentCulture;
            var firstDay = ci.DateTimeFormat.FirstDayOfWeek;
            // Subtracting DayOfWeek values yields an int, which moves the anchor back or forward
            // to the culture's first day of week. For example, Wednesday 2024-01-10 with Monday
            // first moves to 2024-01-08.
            firstDayInWeek = firstDayInWeek.AddDays(firstDay - firstDayInWeek.DayOfWeek);

            var rule = ci.DateTimeFormat.CalendarWeekRule;
            // Asks the culture which week number the anchor falls in; with Monday first and the
            // first-four-day rule, 2024-01-08 is week 2.
            int firstWeek = ci.Calendar.GetWeekOfYear(firstDayInWeek, rule, firstDay);

            // Steps back to the start of week 1, then forward to the requested week. For example,
            // 2024-01-08 goes back 7 days to 2024-01-01, and week 3 then gives 2024-01-15.
            firstDayInWeek = firstDayInWeek.AddDays(-7 * (firstWeek - 1));
            firstDayInWeek = firstDayInWeek.AddDays(7 * (weeknumber - 1));
            return firstDayInWeek;
        }
    }

    /// <summary>
    /// Specifies the timerange unit "Month" for a given timeseries
    /// It is specfied by 'StartTime' - it overwrites endtime
    /// </summary>
    public class MonthTimeRange : TimeRangeUnit
    {
        public override void NavigateToday()
        {
            // Starts on the first of the current month at midnight; AddMonths(1) reaches the first
            // of the next month whatever the month's length.
            this.StartTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0);
            this.EndTime = this.StartTime.AddMonths(1);
        }

        public override void UpdateTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl)
        {
            yearCtrl.Visibility = Visibility.Visible;
            monthCtrl.Visibility = Visibility.Visible;
            dayCtrl.Visibility = Visibility.Collapsed;
            weekCtrl.Visibility = Visibility.Collapsed;
            quarterCtrl.Visibility = Visibility.Collapsed;
            // The day is fixed at 1, so unlike the day unit the day of month cannot be out of
            // range here.
            this.StartTime = new DateTime((int)yearCtrl.SelectedItem, monthCtrl.SelectedIndex + 1, 1, 0, 0, 0);
            this.EndTime = this.StartTime.AddMonths(1);
        }

        public override void InitTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl)
        {
            int month = this.StartTime.Month;
            int year = this.StartTime.Year;
            monthCtrl.SelectedIndex = month - 1;
            yearCtrl.SelectedItem = year;
        }

        public override string ToString()
        {
            return Resources.IDS_MONTH;
        }

        public override void Init(TimerangeTab trt)
        {
            base.Init(trt);
            trt.Items.Insert(1, trt.FixTimeRange);
            trt.Items.Insert(2, trt.Slider);
            trt.Items.Insert(3, trt.Refresh);
            // Snaps the copied start to the first of its month, e.g. 2024-03-17 gives 2024-03-01
            // to 2024-04-01.
            this.StartTime = new DateTime(this.StartTime.Year, this.StartTime.Month, 1, 0, 0, 0);
            this.EndTime = this.StartTime.AddMonths(1);
        }

        public override string Info
        {
            get
            {
                return this.StartTime.ToString("MMM.\nyyyy");
            }
        }
    }

    /// <summary>
    /// Specifies the timerange unit "Quarter" for a given timeseries
    /// It is specified by 'StartTime' - it overwrites EndTime
    /// </summary>
    public class QuarterTimeRange : TimeRangeUnit
    {
        public override void NavigateToday()
        {
            int month = DateTime.Today.Month;
            // Subtracting the month's offset within its quarter gives the quarter's first month.
            // For example, for August (8), (8-1)%3 = 1, so the start is July (7).
            int start = month - ((month - 1) % 3);
            this.StartTime = new DateTime(System.DateTime.Today.Year, start, 1, 0, 0, 0);
            this.EndTime = this.StartTime.AddMonths(3);
        }

        public override void UpdateTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl)
        {
            yearCtrl.Visibility = Visibility.Visible;
            monthCtrl.Visibility = Visibility.Collapsed;
            dayCtrl.Visibility = Visibility.Collapsed;
            weekCtrl.Visibility = Visibility.Collapsed;
            quarterCtrl.Visibility = Visibility.Visible;
            // Quarter list indexes 0 to 3 map to months 1, 4, 7 and 10; e.g. index 2 gives July.
            this.StartTime = new DateTime((int)yearCtrl.SelectedItem, 1 + 3 * quarterCtrl.SelectedIndex, 1, 0, 0, 0);
            this.EndTime = this.StartTime.AddMonths(3);
        }

        public override void InitTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl)
        {
            // Integer division maps months to quarters 1 to 4, e.g. month 7 gives (7+2)/3 = 3. The
            // item is selected by value but read back by index, so the list must hold 1 to 4 in
            // order.
            int quarter = (this.StartTime.Month + 2) / 3;
            int year = this.StartTime.Year;
            quarterCtrl.SelectedItem = quarter;
            yearCtrl.SelectedItem = year;
        }

        public override string ToString()
        {
            return Resources.IDS_QUARTER;
        }

        public override void Init(TimerangeTab trt)
        {
            base.Init(trt);
            trt.Items.Insert(1, trt.FixTimeRange);
            trt.Items.Insert(2, trt.Slider);
            trt.Items.Insert(3, trt.Refresh);
            int month = this.StartTime.Month;
            int start = month - ((month - 1) % 3);
            // Applies the same snapping as NavigateToday to the copied start, e.g. 2024-05-20
            // becomes 2024-04-01 to 2024-07-01.
            this.StartTime = new DateTime(this.StartTime.Year, start, 1, 0, 0, 0);
            this.EndTime = this.StartTime.AddMonths(3);
        }

        public override string Info
        {
            get
            {
                // Recomputes the quarter from StartTime with the same formula as InitTimeControl,
                // giving e.g. Q 2 over 2024.
                return string.Format("Q {0}\n{1}", ((this.StartTime.Month + 2) / 3), this.StartTime.Year);
            }
        }
    }

    /// <summary>
    /// Specifies the timerange unit "Year" for a given timeserie
    /// It is specfied by 'StartTime' - it overwrites endtime
    /// </summary>
    public class YearTimeRange : TimeRangeUnit
    {
        public override void NavigateToday()
        {
            // Runs from January 1 at midnight to January 1 of the next year.
            this.StartTime = new DateTime(DateTime.Today.Year, 1, 1, 0, 0, 0);
            this.EndTime = this.StartTime.AddYears(1);
        }

        public override void UpdateTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl)
        {
            yearCtrl.Visibility = Visibility.Visible;
            monthCtrl.Visibility = Visibility.Collapsed;
            dayCtrl.Visibility = Visibility.Collapsed;
            weekCtrl.Visibility = Visibility.Collapsed;
            quarterCtrl.Visibility = Visibility.Collapsed;  
            this.StartTime = new DateTime((int)yearCtrl.SelectedItem, 1, 1, 0, 0, 0);
            this.EndTime = this.StartTime.AddYears(1);
        }

        public override void InitTimeControl(ListBox yearCtrl, ListBox monthCtrl, ListBox dayCtrl, ListBox weekCtrl, ListBox quarterCtrl)
        {
            int year = this.StartTime.Year;
            yearCtrl.SelectedItem = year;
        }

        public override string ToString()
        {
            return Resources.IDS_YEAR;
        }

        public override void Init(TimerangeTab trt)
        {
            base.Init(trt);
            trt.Items.Insert(1, trt.FixTimeRange);
            trt.Items.Insert(2, trt.Slider);
            trt.Items.Insert(3, trt.Refresh);
            // Keeps only the year of the copied start.
            this.StartTime = new DateTime(this.StartTime.Year, 1, 1, 0, 0, 0);
            this.EndTime = this.StartTime.AddYears(1);
        }

        public override string Info
        {
            get
            {
                // The leading newline leaves the first line empty, so the label has two lines like
                // the other units' Info strings.
                return this.StartTime.ToString("\nyyyy");
            }
        }
    }

    /// <summary>
    /// Specifies a timerange for a given timeseries
    /// </summary>
    public class ZoomRange
    {
        private DateTime _rangeStart;
        private DateTime _rangeEnd;
        private DateTime _zoomStart;
        private DateTime _zoomEnd;
        /// <summary>
        /// Only stored here: the constructor sets it to false and nothing in this class computes
        /// it, so callers must set it.
        /// </summary>
        private bool _isValid;

        /// <summary>
        /// Gets or sets the rangestart 
        /// </summary>
        /// <value>The rangestart.</value>
        public DateTime RangeStart
        {
            get
            {
                return this._rangeStart;
            }
            set
            {
                this._rangeStart = value;
            }
        }

        /// <summary>
        /// Gets or sets the rangeend 
        /// </summary>
        /// <value>The rangeend.</value>
        public DateTime RangeEnd
        {
            get
            {
                return this._rangeEnd;
            }
            set
            {
                this._rangeEnd = value;
            }
        }

        /// <summary>
        /// Gets or sets the zoomstart.
        /// </summary>
        /// <value>The zoomstart.</value>
        public DateTime ZoomStart
        {
            get
            {
                return this._zoomStart;
            }
            set
            {
                this._zoomStart = value;
            }
        }

        /// <summary>
        /// Gets or sets the zoomend.
        /// </summary>
        /// <value>The zoomend.</value>
        public DateTime ZoomEnd
        {
            get
            {
                return this._zoomEnd;
            }
            set
            {
                this._zoomEnd = value;
            }
        }

        /// <summary>
        /// The validation falgs
        /// true if the zoomrange is bigger than minimal zoomrange
        /// </summary>
        public bool IsValid
        {
            get
            {
                return this._isValid;
            }
            set
            {
                this._isValid = value;
            }
        }

        /// <summary>
        /// Takes the outer range start and end first, then the zoom window start and end; no
        /// ordering between them is checked.
        /// </summary>
        public ZoomRange(DateTime rangestart, DateTime rangeEnd, DateTime start, DateTime end)
        {
            this._rangeStart = rangestart;
            this._rangeEnd = rangeEnd;
            this._zoomStart = start;
            this._zoomEnd = end;
            this._isValid = false;
        }
    }
}
