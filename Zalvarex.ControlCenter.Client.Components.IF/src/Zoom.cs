/*
 * Immutable event arguments for ZoomChanged holding a start and end time.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public class Zoom : EventArgs
    {
        private DateTime _startTime;
        private DateTime _endTime;

        /// <summary>
        /// Both times are stored as passed, with no conversion of kind and no order check.
        /// </summary>
        public Zoom(DateTime startTime, DateTime endTime)
        {
            _startTime = startTime;
            _endTime = endTime;
        }

        public DateTime StartTime
        {
            get { return _startTime; }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
        }
    }
}
