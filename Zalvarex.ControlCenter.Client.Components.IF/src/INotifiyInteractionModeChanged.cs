/*
 * Contract for raising an event whose arguments carry an interaction mode.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface INotifiyInteractionModeChanged
    {
        event EventHandler<InteractionModeChangedEventArgs> InteractionModeChanged;
    }
}
