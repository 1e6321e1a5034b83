/*
 * Declares the handler signature for severity-filter changes, passing
 * SeverityFilterChangeEventArgs.
 */
namespace Zalvarex.ControlCenter.Client.NodeTree
{
    public delegate void ChangeSeverityEventHandler(object sender, SeverityFilterChangeEventArgs e);
}
