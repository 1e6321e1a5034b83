/*
 * Contract for an object whose Timeslider can be read and replaced.
 */
namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface ITimeslider
    {
        Timeslider Timeslider { get; set; }
    }
}
