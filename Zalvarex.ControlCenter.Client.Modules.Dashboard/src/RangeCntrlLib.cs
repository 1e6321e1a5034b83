/*
 * Defines the handler signature for range selection change events, receiving the sender and the
 * event data.
 */
namespace Zalvarex.ControlCenter.Client.Modules.Dashboard {
    public delegate void RangeSelectionChangedEventHandler(object sender, RangeSelectionChangedEventArgs e);
}
