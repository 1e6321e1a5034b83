/*
 * Event arguments carrying a Timerange reference, null until the sender sets it.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public class TimerangeChangedEventArgs : EventArgs
    {
        private Timerange _timerange;

        public Timerange Timerange
        {
            get { return _timerange; }
            set { _timerange = value; }
        }
    }
}
