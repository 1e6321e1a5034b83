/*
 * Contract for an object whose interaction mode, View or Design, can be read and set.
 */
namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface IInteractionMode
    {
        InteractionMode InteractionMode { get; set; }
    }
}
