/*
 * Contract for a host that adds a WPF property view with a name, title and image, and removes it
 * by control.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface IPropertyViewManager 
    {
        void RegisterPropertyView(UserControl control, string name, string tilte, ImageSource image);
        void UnregisterPropertyView(UserControl control);
    }
}
