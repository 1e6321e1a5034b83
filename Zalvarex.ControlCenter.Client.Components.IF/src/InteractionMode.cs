/*
 * Two interaction modes; View is first, so it is the enum's default value.
 */
namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public enum InteractionMode
    {
        View,
        Design
    }
}
