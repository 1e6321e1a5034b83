/*
 * Holds one shared time-zone selection as WPF dependency properties, which start as the local zone
 * with UseLocalTimezone true. Assigning TimeZoneInfo stores the zone, raises TimeZoneChanged and
 * then clears UseLocalTimezone. Setting UseLocalTimezone to true puts the local zone back and
 * raises the event. Setting it to false changes nothing else and raises no event.
 */
using System;
using System.Windows;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// Provides data for TimeZoneChanged event
    /// </summary>
    public class TimeZoneChangedEventArgs : EventArgs
    {
        private TimeZoneInfo _timeZoneInfo;
        /// <summary>
        /// The setter is internal, so only this assembly fills the zone in before raising the
        /// event.
        /// </summary>
        public TimeZoneInfo TimeZoneInfo
        {
            get { return _timeZoneInfo; }
            internal set { _timeZoneInfo = value; }
        }
    }

    /// <summary>
    /// Because this is a DependencyObject, GetValue and SetValue must run on the thread that
    /// created Instance, which is the thread that first touched the type.
    /// </summary>
    public class CurrentTimezone : DependencyObject
    {
        #region Events

        /// <summary>
        /// occurs when timezone changed
        /// </summary>
        public event EventHandler<TimeZoneChangedEventArgs> TimeZoneChanged;

        #endregion

        #region Dependency properties

        /// <summary>
        /// TimeZoneInfo dependency property identifier
        /// </summary>
        public static readonly DependencyProperty TimeZoneInfoProperty;

        /// <summary>
        /// UseLocalTimezone dependency property identifier
        /// </summary>
        public static readonly DependencyProperty UseLocalTimezoneProperty;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a TimeZoneInfo
        /// </summary>
        public TimeZoneInfo TimeZoneInfo
        {
            get
            {
                return (TimeZoneInfo)GetValue(TimeZoneInfoProperty);
            }
            set
            {
                SetValue(TimeZoneInfoProperty, value);
                // The event fires before UseLocalTimezone is cleared. A handler that reads
                // UseLocalTimezone can therefore still see true.
                NotifyTimeZoneChanged(value);
                UseLocalTimezone = false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether use local timezone
        /// </summary>
        public bool UseLocalTimezone
        {
            get
            {
                return (bool)GetValue(UseLocalTimezoneProperty);
            }
            set
            {
                SetValue(UseLocalTimezoneProperty, value);
                if (value)
                {
                    // This writes the dependency property directly rather than through the
                    // TimeZoneInfo setter. That setter would set UseLocalTimezone back to false
                    // and undo this branch.
                    SetValue(TimeZoneInfoProperty, TimeZoneInfo.Local);
                    NotifyTimeZoneChanged(TimeZoneInfo.Local);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets a Current TimeZone instance
        /// </summary>
        public static CurrentTimezone Instance { get; private set; }
        static CurrentTimezone()
        {
            // TimeZoneInfo.Local is read once, when the type is initialized, and becomes the
            // default value.
            TimeZoneInfoProperty = DependencyProperty.Register("TimeZoneInfo", typeof(TimeZoneInfo), typeof(CurrentTimezone), new UIPropertyMetadata(TimeZoneInfo.Local));
            UseLocalTimezoneProperty = DependencyProperty.Register("UseLocalTimezone", typeof(bool), typeof(CurrentTimezone), new UIPropertyMetadata(true));
            // The properties are registered before the instance exists, so any property access on
            // Instance finds them.
            Instance = new CurrentTimezone();

        }


        /// <summary>
        /// The constructor is private, so Instance is the only object of this type.
        /// </summary>
        private CurrentTimezone()
        {
        }

        #region Private Methods

        /// <summary>
        /// Handlers run synchronously on the caller's thread. No comparison is made, so assigning
        /// the same zone again still raises the event.
        /// </summary>
        private void NotifyTimeZoneChanged(TimeZoneInfo timeZoneInfo)
        {
            if (TimeZoneChanged != null)
            {
                TimeZoneChanged(this, new TimeZoneChangedEventArgs { TimeZoneInfo = timeZoneInfo});
            }
        }

        #endregion
    }
}
