/*
 * Contract for a modified flag that can be reset, plus property change notification.
 */
using System.ComponentModel;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface IModifyable:INotifyPropertyChanged
    {
        bool IsModified { get; }

        void ResetModified();
    }
}
