// Stand-in for Enterprise Library's Tracer: writes a start entry for an operation and an end entry on Dispose.
using System;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
	public class Tracer : IDisposable
	{
		private readonly string operation;
		private readonly LogWriter writer;

		public Tracer( string operation, LogWriter writer, IConfigurationSource configurationSource )
		{
			this.operation = operation;
			this.writer = writer;
			Write( "Start Trace: " + operation );
		}

		public void Dispose()
		{
			Write( "End Trace: " + operation );
		}

		private void Write( string message )
		{
			if ( writer == null )
				return;
			LogEntry entry = new LogEntry { Severity = TraceEventType.Verbose, Message = message };
			entry.Categories.Add( operation );
			writer.Write( entry );
		}
	}
}
