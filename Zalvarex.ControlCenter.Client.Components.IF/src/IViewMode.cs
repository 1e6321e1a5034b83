/*
 * Contract for an object whose view mode (minimized, normal, maximized) can be read and set.
 */
namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface IViewMode
    {
        ViewMode ViewMode { get; set; }
    }
}
