using Zalvarex.ControlCenter.Client.Components.IF;

namespace Zalvarex.ControlCenter.Client.Widgets.Memo.IF
{
    /// <summary>
    /// A memo widget, created through IComponentFactory&lt;IMemo&gt;.
    /// </summary>
    public interface IMemo : IComponent, IActivator, IRibbon, ISerializeable, IModifyable, IPropertyView
    {
    }
}
