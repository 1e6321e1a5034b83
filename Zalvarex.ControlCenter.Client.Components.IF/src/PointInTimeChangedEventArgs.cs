/*
 * Event arguments carrying a Timeslider reference, null until the sender sets it.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public class PointInTimeChangedEventArgs : EventArgs
    {
        private Timeslider _timeslider;

        public Timeslider Timeslider
        {
            get { return _timeslider; }
            set { _timeslider = value; }
        }

    }
}
