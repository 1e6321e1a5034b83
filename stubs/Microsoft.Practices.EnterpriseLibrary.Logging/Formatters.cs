// Stand-in for Enterprise Library's formatters: turn a log entry into text.
namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
	public interface ILogFormatter
	{
		string Format( LogEntry log );
	}

	public class TextFormatter : ILogFormatter
	{
		public virtual string Format( LogEntry log )
		{
			return string.Format( "Timestamp: {0}\r\nMessage: {1}\r\nCategory: {2}\r\nPriority: {3}\r\nSeverity: {4}\r\n",
				log.TimeStampString, log.Message, string.Join( ", ", log.Categories ), log.Priority, log.Severity );
		}
	}
}
