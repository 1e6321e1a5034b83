/*
 * Core component contract: its kind, a settable interaction mode, and a teardown call.
 */
namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface IComponent
    {
        ComponentType Type { get; }

        InteractionMode InteractionMode { get; set; }

        void OnDestroy();
    }
}
