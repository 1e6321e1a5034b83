/*
 * Contract for raising an event whose arguments carry a Timerange.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface INotifiyTimerangeChanged
    {
        event EventHandler<TimerangeChangedEventArgs> TimerangeChanged;
    }
}
