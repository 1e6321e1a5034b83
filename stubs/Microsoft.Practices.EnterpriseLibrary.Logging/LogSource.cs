// Stand-in for Enterprise Library's LogSource: a named set of trace listeners behind a severity switch.
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
	public class LogSource
	{
		private readonly SourceSwitch levelSwitch;
		private readonly List<TraceListener> listeners = new List<TraceListener>();

		public LogSource( string name )
			: this( name, SourceLevels.All )
		{
		}

		public LogSource( string name, SourceLevels level )
		{
			Name = name;
			levelSwitch = new SourceSwitch( name ) { Level = level };
		}

		public string Name { get; private set; }
		public List<TraceListener> Listeners { get { return listeners; } }

		/// <summary>
		/// Hands the entry to every listener when its severity passes this source's level.
		/// </summary>
		public void TraceData( LogEntry entry )
		{
			if ( !levelSwitch.ShouldTrace( entry.Severity ) )
				return;
			foreach ( TraceListener listener in listeners )
			{
				listener.TraceData( null, Name, entry.Severity, 0, entry );
				listener.Flush();
			}
		}
	}
}
