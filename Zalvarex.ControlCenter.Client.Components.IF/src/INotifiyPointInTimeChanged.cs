/*
 * Contract for raising an event whose arguments carry a Timeslider.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface INotifiyPointInTimeChanged
    {
        event EventHandler<PointInTimeChangedEventArgs> PointInTimeChanged;
    }
}
