/*
 * Contract for a component's display name, description and file version details.
 */
using System.Diagnostics;

namespace Zalvarex.ControlCenter.Client.Components.IF
{
    public interface IComponentInfo
    {
        string ComponentName { get; }

        string ComponentDescription { get; }

        FileVersionInfo FileVersionInfo { get; }
    }
}
