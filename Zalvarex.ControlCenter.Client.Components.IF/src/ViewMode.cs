/*
 * Three view states; Minimized is first, so it is the enum's default value.
 */
namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public enum ViewMode
    {
        Minimized,
        Normal,
        Maximized
    }
}
