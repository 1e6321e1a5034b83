/*
 * Declares the handler signature for filter choices, passing ChooseFilterEventArgs.
 */
namespace Zalvarex.ControlCenter.Client.NodeTree
{
    public delegate void ChooseFilterEventHandler(object sender, ChooseFilterEventArgs e);
}
