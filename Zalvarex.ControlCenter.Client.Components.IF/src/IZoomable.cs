/*
 * Contract for raising ZoomChanged with a Zoom holding new start and end times.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface IZoomable
    {
        event EventHandler<Zoom> ZoomChanged;
    }
}
