// Stand-in for Enterprise Library's trace listeners: a text writer listener that writes formatted entries, and a mail listener.
using System.Diagnostics;
using System.Net.Mail;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
	public class FormattedTextWriterTraceListener : TextWriterTraceListener
	{
		public ILogFormatter Formatter { get; set; }

		public override void TraceData( TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data )
		{
			LogEntry entry = data as LogEntry;
			// The formatted text goes out through Write, so it gets no line break of its own, and
			// this path never checks the listener's Filter, which the base TraceData does check.
			if ( entry != null && Formatter != null )
				Write( Formatter.Format( entry ) );
			else
				base.TraceData( eventCache, source, eventType, id, data );
		}
	}

	public class EmailTraceListener : TraceListener
	{
		private readonly string toAddress;
		private readonly string fromAddress;
		private readonly string subjectLineStarter;
		private readonly string subjectLineEnder;
		private readonly string smtpServer;
		private readonly int smtpPort;

		public EmailTraceListener( string toAddress, string fromAddress, string subjectLineStarter, string subjectLineEnder,
			string smtpServer, int smtpPort, ILogFormatter formatter )
		{
			this.toAddress = toAddress;
			this.fromAddress = fromAddress;
			this.subjectLineStarter = subjectLineStarter;
			this.subjectLineEnder = subjectLineEnder;
			this.smtpServer = smtpServer;
			this.smtpPort = smtpPort;
			Formatter = formatter;
		}

		public ILogFormatter Formatter { get; set; }

		public override void TraceData( TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data )
		{
			LogEntry entry = data as LogEntry;
			string body = entry != null && Formatter != null ? Formatter.Format( entry ) : data.ToString();
			Send( subjectLineStarter + eventType + subjectLineEnder, body );
		}

		public override void Write( string message )
		{
			Send( subjectLineStarter + subjectLineEnder, message );
		}

		public override void WriteLine( string message )
		{
			Write( message );
		}

		private void Send( string subject, string body )
		{
			using ( SmtpClient client = new SmtpClient( smtpServer, smtpPort ) )
			{
				client.Send( new MailMessage( fromAddress, toAddress, subject, body ) );
			}
		}
	}
}
