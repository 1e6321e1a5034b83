/*
 * Contract for an object that can be switched on and off.
 */
namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface IActivator
    {
        void Enable();
        void Disable();
    }
}
