/*
 * Holds a point in time and a flag for whether it should be shown.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public class Timeslider
    {
        private bool _showPointInTime;

        public bool ShowPointInTime
        {
            get { return _showPointInTime; }
            set { _showPointInTime = value; }
        }

        private DateTime _pointInTime;

        public DateTime PointInTime
        {
            get { return _pointInTime; }
            set 
            {
                // SpecifyKind relabels without converting: a UTC 12:00 is stored as 12:00 Local,
                // so the instant shifts by the local offset.
                _pointInTime = DateTime.SpecifyKind(value, DateTimeKind.Local);
            }
        }
    }
}
