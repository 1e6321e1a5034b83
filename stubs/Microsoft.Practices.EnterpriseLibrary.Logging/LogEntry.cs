// Stand-in for Enterprise Library's LogEntry: the fields a log entry carries through a LogWriter.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
	public class LogEntry
	{
		private readonly ICollection<string> categories = new List<string>();

		public LogEntry()
		{
			Severity = TraceEventType.Information;
			Priority = -1;
			Message = string.Empty;
			TimeStamp = DateTime.UtcNow;
#pragma warning disable 618
			Win32ThreadId = AppDomain.GetCurrentThreadId().ToString( CultureInfo.InvariantCulture );
#pragma warning restore 618
			ActivityIdString = Trace.CorrelationManager.ActivityId.ToString();
		}

		public TraceEventType Severity { get; set; }
		/// <summary>
		/// Categories has no setter in this stub, unlike Enterprise Library's LogEntry, where the
		/// collection can be replaced.
		/// </summary>
		public ICollection<string> Categories { get { return categories; } }
		public int Priority { get; set; }
		public string Message { get; set; }
		public DateTime TimeStamp { get; set; }
		public string TimeStampString { get { return TimeStamp.ToString( CultureInfo.CurrentCulture ); } }
		public string Win32ThreadId { get; set; }
		public string ActivityIdString { get; set; }
	}
}
