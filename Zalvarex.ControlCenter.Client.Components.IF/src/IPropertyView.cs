/*
 * Contract for a component that supplies a WPF UserControl for its properties.
 */
using System.Windows.Controls;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface IPropertyView
    {
        UserControl PropertyView { get; }
    }
}
