/*
 * Writes formatted log entries to a size-limited file with numbered history copies and a
 * diagnostic preamble. A new file is started on the first write, or on the next write after the
 * open file grows past the configured size. Starting one closes the old file, shifts older files
 * to numbered names, recreates the base file and writes process, host, assembly, configuration and
 * environment details before the entry. The column title and separator line are built at
 * construction from the enabled column settings and kept in static fields, so all instances share
 * the most recently built pair. The same file defines the entry type that records the caller's
 * location from a stack frame or an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Zalvarex.ControlCenter.Services.Logger
{
	internal class FileTraceListener : FormattedTextWriterTraceListener
	{
		private LoggerConfigurationHandler configuration;
		/// <summary>
		/// Shared by all instances: each constructor overwrites both, so the last listener
		/// constructed decides the header for every file started afterwards.
		/// </summary>
		static string separator = "";
		static string header = "";

		private System.IO.FileStream fstream;
		/// <summary>
		/// Extra name/value lines for the preamble, written only when a new file starts, so info
		/// added later first appears after the next rotation.
		/// </summary>
		private System.Collections.IDictionary additionalHeaderInfo = new System.Collections.Hashtable();
		/// <summary>
		/// Forces rotation on the first write, so each listener begins a fresh file with its own
		/// preamble.
		/// </summary>
		private bool createNewFile = true;

		public FileTraceListener( TextFormatter formatter, LoggerConfigurationHandler configuration  )
		{
			base.Formatter = formatter;
			this.configuration = configuration;
			createHeader();
		}

		public void AddAdditionalHeaderInfo( string name, string info )
		{
			// The first value stored for a name is kept and later calls with that name are
			// ignored; the Hashtable indexer returns null for a missing key rather than throwing.
			if ( additionalHeaderInfo[name] == null )
			{
				additionalHeaderInfo.Add( name, info );
			}
		}

		private TextFormatter Formatter {
			get { return (TextFormatter)base.Formatter;}
		}

		public override void TraceData( TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data )
		{
			try
			{
				// The size test runs before writing, so a file can exceed MaxFileSize by the entry
				// that pushed it over. Example: limit 1048576, length 1048000, a 2000-byte entry
				// is still written and the following write rotates.
				if ( createNewFile || fstream == null || fstream.Length > configuration.MaxFileSize )
				{
					// If rotation throws, createNewFile is not cleared, so the next write tries to
					// start a new file again.
					createNewLogFile();
					createNewFile = false;
				}
				base.TraceData( eventCache, source, eventType, id, data );
			}
			catch ( Exception ex )
			{
				// Any failure in rotation or writing drops this entry and prints the exception to
				// the console; the caller never sees it.
				System.Console.Out.WriteLine( ex.ToString() );
			}
		}

		private void createHeader()
		{
			StringBuilder hstr = new StringBuilder();

			// Fixed titles for date, time, severity and priority; optional titles follow in a
			// fixed order, each already padded by ColumnConfigElement to its column width.
			hstr.Append( "   Date       Time       S   P  " );
			if ( configuration.LogThreadId.Enabled ) { hstr.Append( configuration.LogThreadId.Header ); }
			if ( configuration.LogActivity.Enabled ) { hstr.Append( configuration.LogActivity.Header ); }
			if ( configuration.LogNamespace.Enabled ) { hstr.Append( configuration.LogNamespace.Header ); }
			if ( configuration.LogClass.Enabled ) { hstr.Append( configuration.LogClass.Header ); }
			if ( configuration.LogSource.Enabled ) { hstr.Append( configuration.LogSource.Header ); }
			hstr.Append( "Message" );

			header = hstr.ToString();

			StringBuilder sstr = new StringBuilder();
			// The separator is 100 characters longer than the header: a 60-character header gives
			// 160 '=' signs.
			for ( int i = 0; i < header.Length + 100; i++ )
			{
				sstr.Append( "=" );
			}
			separator = sstr.ToString();
		}

		private void createNewLogFile()
		{
			// The current file is closed first because history reorganizing renames or deletes it.
			if ( fstream != null )
			{
				fstream.Close();
			}

			if ( !Directory.Exists( configuration.LogDirectory ) )
			{
				Directory.CreateDirectory( configuration.LogDirectory );
			}

			reorganizeLogFileHistory();

			// FileMode.Create truncates any base file still present; FileShare.Read lets other
			// processes read the log while it is open for writing.
			fstream = new FileStream( Path.Combine( configuration.LogDirectory, configuration.LogfileName ),
				FileMode.Create, FileAccess.ReadWrite, FileShare.Read );
			Writer = new System.IO.StreamWriter( fstream );

			// The preamble is written before the base class writes the entry that triggered
			// rotation.
			createLogFileHeader();
		}

		private void reorganizeLogFileHistory()
		{
			string ext = Path.GetExtension( configuration.LogfileName );
			string Base = Path.GetFileNameWithoutExtension( configuration.LogfileName );
			// The base file yields an empty remainder and gets key 0; other names matching the
			// wildcard, such as App-old.log, leave a non-numeric remainder and are not touched.
			string [] files = Directory.GetFileSystemEntries( configuration.LogDirectory, Base + "*" + ext );

			SortedList<int, string> sorted = new SortedList<int, string>();
			string num;

			foreach ( string file in files )
			{
				// Strips the directory and the base name, leaving the number.
				// Example: with directory "logs" and base "App", "logs\App003.log" becomes
				// "003.log" and then "003".
				num = Path.GetFileName( file ).Remove( 0, Base.Length );
				// Replace removes every occurrence of the extension, not only the trailing one.
				num = num.Replace( ext, "" );
				if ( num != "" )
				{
					// A non-numeric remainder is skipped, and a repeated number throws on Add,
					// which aborts the rotation.
					int parsed;
					if ( Int32.TryParse( num, out parsed ) )
					{
						sorted.Add( parsed, file );
					}
				}
				else
				{
					sorted.Add( 0, file );
				}
			}

			// Walking from the highest index down frees each target name before a lower file moves
			// into it. Example with MaxHistoryFiles 2 and App.log, App001.log, App002.log:
			// App002.log (history 3) is deleted, App001.log becomes App002.log, App.log becomes
			// App001.log. Gaps close as well: App.log plus App005.log turns App005.log into
			// App002.log.
			for ( int i = sorted.Count - 1; i >= 0; i-- )
			{
				try
				{
					int key = sorted.Keys[ i ];
					int historyNumber = i + 1;
					string oldfilename = sorted.Values[ i ];
					if ( historyNumber <= configuration.MaxHistoryFiles )
					{
						if ( historyNumber != key )
						{
							string newfilename = Path.Combine( configuration.LogDirectory, Base + historyNumber.ToString( "000" ) + ext );
							if ( File.Exists( oldfilename ) )
							{
								if ( File.Exists( newfilename ) )
								{
									File.Delete( newfilename );
								}
								File.Move( oldfilename, newfilename );
							}
						}
					}
					else
					{
						if ( File.Exists( oldfilename ) )
						{
							File.Delete( oldfilename );
						}
					}
				}
				catch ( Exception ex )
				{
					// A failure on one file is printed and the loop continues with the next lower
					// index.
					System.Console.Out.WriteLine( ex.ToString() );
				}
			}
		}

		/// <summary>
		/// Recursively collects referenced assemblies whose company name starts with "ZALVAREX",
		/// keyed by internal name. The key check stops revisiting and prevents endless recursion on
		/// cycles.
		/// </summary>
		private void getRTAssemblyInfo( Assembly assembly, ref IDictionary<string, string> refAssemblies )
		{
			AssemblyName[] list = assembly.GetReferencedAssemblies();
			foreach ( AssemblyName assemblyName in list )
			{
				try
				{
					// Loading by full name can bring referenced assemblies into the process that
					// the application had not loaded yet.
					Assembly ass = Assembly.Load( assemblyName.FullName );

					FileVersionInfo FileVersion = FileVersionInfo.GetVersionInfo( ass.Location );
					if ( FileVersion.CompanyName != null && FileVersion.CompanyName.ToUpper().StartsWith( "ZALVAREX" ) && !refAssemblies.ContainsKey( FileVersion.InternalName ) )
					{
						string AssemblyInfo = string.Format( "{0}, File-Version={1}, Location={2}", ass.FullName, FileVersion.FileVersion, ass.Location );
						refAssemblies.Add( FileVersion.InternalName, AssemblyInfo );
						getRTAssemblyInfo( ass, ref refAssemblies );
					}
				}
				catch ( Exception )
				{
					// A reference that cannot be loaded or inspected shows a modal error box,
					// which blocks this thread until dismissed; the walk then continues with the
					// next reference.
					string info = "Module '" + assemblyName + "' could not be loaded.";
                    System.Windows.MessageBox.Show(info, "Logger", MessageBoxButton.OK, MessageBoxImage.Error);
                }
			}
		}

		private void createLogFileHeader()
		{
			Process p = Process.GetCurrentProcess();
			IDictionary<string, string> refAssemblies = new Dictionary<string, string>();
			// GetEntryAssembly returns null when the process was started from unmanaged code, so
			// the calling assembly is used; without any assembly the executable lines and assembly
			// list are skipped.
			Assembly dependentAsm = Assembly.GetEntryAssembly();
			if ( dependentAsm == null )
			{
				dependentAsm = Assembly.GetCallingAssembly();
			}
			if ( dependentAsm != null )
			{
				FileVersionInfo FileVersion = FileVersionInfo.GetVersionInfo( dependentAsm.Location );
				getRTAssemblyInfo( dependentAsm, ref refAssemblies );
				// Labels are padded to 25 characters so the values line up in one column.
				Writer.WriteLine( string.Format( "{0,-25} : {1}", "Executable", FileVersion.FileName ) );
				Writer.WriteLine( string.Format( "{0,-25} : {1}", "Assembly Version", dependentAsm.GetName().Version.ToString() ) );
				Writer.WriteLine( string.Format( "{0,-25} : {1}", "File Version", FileVersion.FileVersion ) );
			}

			string ips = "";
			string hostname = Dns.GetHostName();
			// All addresses of the host are joined with commas; an exception from the lookup
			// propagates to TraceData, and no entry is written for that call.
			IPAddress[] adrs = Dns.GetHostAddresses( hostname );
			foreach ( IPAddress addr in adrs )
			{
				if ( ips != "" ) { ips += ", "; }
				ips += addr.ToString();
			}

			Writer.WriteLine( string.Format( "{0,-25} : {1}", "PID", p.Id.ToString() ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "Start time", p.StartTime.ToLocalTime() + " (" + ( TimeZone.CurrentTimeZone.IsDaylightSavingTime(p.StartTime) ? TimeZone.CurrentTimeZone.DaylightName : TimeZone.CurrentTimeZone.StandardName ) + ")" ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "Command Line", Environment.CommandLine ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "Current working dir", Environment.CurrentDirectory ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "User", Environment.UserDomainName + "\\" + Environment.UserName ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "Current time", DateTime.Now.ToLocalTime() + " (" + ( TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now) ? TimeZone.CurrentTimeZone.DaylightName : TimeZone.CurrentTimeZone.StandardName ) + ")" ) );
			Writer.WriteLine( separator );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "System", Environment.OSVersion ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "Hostname", Dns.GetHostName() ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "IP-Address(es)", ips ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "Number Of Processors", Environment.ProcessorCount ) );
			Writer.WriteLine( separator );
			if ( refAssemblies.Count > 0 )
			{
				foreach ( string key in refAssemblies.Keys )
				{
					Writer.WriteLine( refAssemblies[ key ] );
				}
				Writer.WriteLine( separator );
			}
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "LogDirectory", configuration.LogDirectory ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "Logfile", configuration.LogfileName ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "MaxFileSize", configuration.MaxFileSize ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "MaxBackupFiles", configuration.MaxHistoryFiles ) );
			// The levels shown come from Logger.Instance, not from the configuration object this
			// listener holds.
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "Severity Level", Logger.Instance.SeverityLevel ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "Priority Level", Logger.Instance.PriorityLevel ) );
			Writer.WriteLine( string.Format( "{0,-25} : {1}", "Log timestamps in GMT", ( Logger.Instance.UseGMT ? "True" : "False" ) ) );
			Writer.WriteLine( separator );
			if ( additionalHeaderInfo.Count > 0 )
			{
				foreach ( string key in additionalHeaderInfo.Keys )
				{
					Writer.WriteLine( string.Format( "{0,-25} : {1}", key, additionalHeaderInfo[ key ] ) );
				}
				Writer.WriteLine( separator );
			}
			Writer.WriteLine( string.Format( "{0,-25} : ", "Environment" ) );
			// Every environment variable of the process is listed, in the hashtable's unspecified
			// order.
			IDictionary envVariables = Environment.GetEnvironmentVariables();
			foreach ( string key in envVariables.Keys )
			{
				Writer.WriteLine( string.Format( "{0,-25} : {1}", key, envVariables[ key ] ) );
			}
			Writer.WriteLine( separator );
			// The column titles sit between two separators, so the entries written afterwards
			// appear beneath them.
			Writer.WriteLine( header );
			Writer.WriteLine( separator );
		}
	}

	/// <summary>
	/// Log entry that records its origin: namespace, class, module and a Source string of the form
	/// "file@line|method", taken from either a caller's stack frame or an exception's throw site.
	/// Each entry carries the catch-all category "*" plus its namespace.
	/// </summary>
	internal class LogEntry : Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry, ILogEntry
	{
		private MethodBase methodBase;
		private string namesp;
		private string classname;
		private string source;
		private string moduleName;

		public LogEntry( StackFrame stackFrame, TraceEventType severity, Priority priority, string message )
		{
			// The frame's method supplies module, namespace and class. Without debug symbols the
			// file name is null and the line is 0, giving a Source such as "@0|Write".
			this.methodBase = stackFrame.GetMethod();
			ModuleName = methodBase.Module.Name;

			this.Namespace = methodBase.DeclaringType.Namespace;
			this.Class = methodBase.DeclaringType.Name;
			this.Source = System.IO.Path.GetFileName( stackFrame.GetFileName() ) + "@" + stackFrame.GetFileLineNumber() + "|" + methodBase.Name;
			Severity = severity;
			Categories.Add( "*" );
			Categories.Add( Namespace );
			Priority = (int)priority;
			Message = message;
		}

		public LogEntry( TraceEventType severity, Priority priority, Exception ex )
		{
			// The message is the exception text, then its stack trace, then one level of inner
			// exception with its trace, each block separated by a blank line; deeper inner
			// exceptions are not included.
			string msg = ex.Message;
			if ( ex.StackTrace != null )
			{
				msg += System.Environment.NewLine;
				msg += System.Environment.NewLine;

				msg += ex.StackTrace;
			}
			if ( ex.InnerException != null )
			{
				msg += System.Environment.NewLine;
				msg += System.Environment.NewLine;
				msg += "Inner Exception: " + System.Environment.NewLine;
				msg += System.Environment.NewLine;

				msg += ex.InnerException.Message;
				if ( ex.InnerException.StackTrace != null )
				{
					msg += System.Environment.NewLine;
					msg += System.Environment.NewLine;

					msg += ex.InnerException.StackTrace;
				}
			}

			// The method where the exception was thrown supplies module, namespace and class, as
			// the stack-frame constructor does with its frame.
			this.methodBase = ex.TargetSite;
			ModuleName = methodBase.Module.Name;

			this.Namespace = methodBase.DeclaringType.Namespace;
			this.Class = methodBase.DeclaringType.Name;
			// Uses the frame where the exception was thrown, giving "File.cs@42", and then
			// appends the method name.
			StackFrame originFrame = new StackTrace( ex, true ).GetFrame( 0 );
			this.Source = System.IO.Path.GetFileName( originFrame.GetFileName() ) + "@" + originFrame.GetFileLineNumber() + "|" + methodBase.Name;
			Severity = severity;
			Categories.Add( "*" );
			Categories.Add( namesp );
			Message = msg;
			Priority = (int)priority;
		}

		public string Namespace { get { return namesp; } set { namesp = value; } }

		public string Class { get { return classname; } set { classname = value; } }

		public string Source { get { return source; } set { source = value; } }

		public string ModuleName { get { return moduleName; } set { moduleName = value; } }

		/// <summary>
		/// Read from the assembly file on each access, not cached.
		/// </summary>
		public string FileVersion { get { return FileVersionInfo.GetVersionInfo( methodBase.Module.Assembly.Location ).FileVersion; } }

		public string FileName { get { return FileVersionInfo.GetVersionInfo( methodBase.Module.Assembly.Location ).FileName; } }

		/// <summary>
		/// Explicit implementations give ILogEntry consumers the base entry's Message and
		/// TimeStamp.
		/// </summary>
		string ILogEntry.Message { get { return base.Message; } }
		DateTime ILogEntry.TimeStamp { get { return base.TimeStamp; } }
	}
}
