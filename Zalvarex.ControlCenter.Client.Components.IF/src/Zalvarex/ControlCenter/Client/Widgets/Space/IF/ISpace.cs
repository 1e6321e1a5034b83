using Zalvarex.ControlCenter.Client.Components.IF;

namespace Zalvarex.ControlCenter.Client.Widgets.Space.IF
{
    /// <summary>
    /// A space widget, created through IComponentFactory&lt;ISpace&gt;.
    /// </summary>
    public interface ISpace : IComponent
    {
    }
}
