/*
 * Contract for an object whose Timerange can be read and replaced.
 */
namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface ITimerange
    {
        Timerange Timerange { get; set; }
    }
}
