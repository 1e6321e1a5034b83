using System;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public class Timerange
    {
        private DateTime _startTime;
        private DateTime _endTime;
        private TimeZoneInfo _timeZone;

        public Timerange()
        {
            EndTime = DateTime.UtcNow;
            // Default range is the 24 hours ending now, with both ends held in UTC.
            StartTime = (EndTime - new TimeSpan(24, 0, 0)).ToUniversalTime();
            TimeZone = null;
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set 
            { 
                // Every assigned value is converted to UTC, so a Local or Unspecified time is
                // shifted by the machine's offset on the way in.
                _startTime = value.ToUniversalTime();
            }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set 
            {
                _endTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Optional TimeZone property. Not used so far.
        /// </summary>
        public TimeZoneInfo TimeZone
        {
            get { return _timeZone; }
            set
            {
                _timeZone = value;
            }

        }

        /// <summary>
        /// Expects "start;end", the form ToString writes. Fewer than two parts throws
        /// IndexOutOfRangeException, and unparsable text throws FormatException.
        /// </summary>
        public static Timerange Parse(string s)
        {
            System.Diagnostics.Debug.Assert(s != null);
            string[] Values = s.Split(';');
            Timerange Timerange = new Timerange();
            // Text other than the round-trip form ToString writes is read in the current culture
            // and as local time.
            Timerange.StartTime = DateTime.Parse(Values[0]);
            Timerange.EndTime = DateTime.Parse(Values[1]);
            return Timerange;
        }

        public override string ToString()
        {
            // The round-trip format carries the UTC marker, so Parse reads the same instants back
            // under any culture and time zone.
            return StartTime.ToString("o") + ";" + EndTime.ToString("o");
        }
    }
}
