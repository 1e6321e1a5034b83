/*
 * Declares the handler signature for new-log-entry events, carrying sender and entry arguments.
 */
namespace Zalvarex.ControlCenter.Services.Logger
{
   public delegate void NewLogEntryEventHandler( object sender, ILogEntryEventArgs args );
}
