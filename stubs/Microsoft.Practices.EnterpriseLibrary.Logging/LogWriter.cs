// Stand-in for Enterprise Library's LogWriter: filters an entry, then routes it to the sources of its categories.
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
	public class LogWriter
	{
		private readonly ICollection<ILogFilter> filters;
		private readonly IDictionary<string, LogSource> traceSources;
		private readonly LogSource allEventsTraceSource;
		private readonly LogSource notProcessedTraceSource;
		private readonly LogSource errorsTraceSource;
		private readonly string defaultCategory;
		private readonly bool tracingEnabled;
		private readonly bool logWarningsWhenNoCategoriesMatch;

		public LogWriter( ICollection<ILogFilter> filters, IDictionary<string, LogSource> traceSources,
			LogSource allEventsTraceSource, LogSource notProcessedTraceSource, LogSource errorsTraceSource,
			string defaultCategory, bool tracingEnabled, bool logWarningsWhenNoCategoriesMatch )
		{
			this.filters = filters;
			this.traceSources = traceSources;
			this.allEventsTraceSource = allEventsTraceSource;
			this.notProcessedTraceSource = notProcessedTraceSource;
			this.errorsTraceSource = errorsTraceSource;
			this.defaultCategory = defaultCategory;
			this.tracingEnabled = tracingEnabled;
			this.logWarningsWhenNoCategoriesMatch = logWarningsWhenNoCategoriesMatch;
		}

		public void Write( LogEntry log )
		{
			foreach ( ILogFilter filter in filters )
			{
				if ( !filter.Filter( log ) )
					return;
			}
			try
			{
				List<LogSource> matching = new List<LogSource>();
				foreach ( string category in log.Categories )
				{
					LogSource source;
					if ( category != null && traceSources.TryGetValue( category, out source ) && !matching.Contains( source ) )
						matching.Add( source );
				}
				foreach ( LogSource source in matching )
					source.TraceData( log );
				// Here an entry whose categories match no source goes only to the not-processed
				// source, because logWarningsWhenNoCategoriesMatch is never read; Enterprise
				// Library also sends a warning to the errors source in that case.
				if ( matching.Count == 0 )
					notProcessedTraceSource.TraceData( log );
				allEventsTraceSource.TraceData( log );
			}
			catch ( Exception ex )
			{
				LogEntry error = new LogEntry { Severity = System.Diagnostics.TraceEventType.Error, Message = ex.ToString() };
				error.Categories.Add( defaultCategory );
				errorsTraceSource.TraceData( error );
			}
		}
	}
}
