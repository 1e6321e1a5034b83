/*
 * Provides one process-wide logger that writes entries through an Enterprise Library LogWriter to
 * a file listener and raises an event for each entry. The private constructor reads or creates the
 * LogFileOptions section of the Logger section group in the executable's configuration. It then
 * builds the formatter and file listener on that options object and calls createWriter. Each
 * logging method builds a LogEntry under syncLock, writes it with textWriter, also writes it with
 * mailWriter once mailLogSource is set, and then notifies subscribers. Changing SeverityLevel or
 * PriorityLevel rebuilds textWriter, while option changes reach the file only through
 * SaveConfiguration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using System.Diagnostics;
using System.Configuration;

using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;


namespace Zalvarex.ControlCenter.Services.Logger
{
    /// <summary>
    /// All state lives in static fields, so the single object from Instance and the static
    /// TextWriter property share one configuration and one writer.
    /// </summary>
    public class Logger : ILogger
    {
        /// <summary>
        /// Carries the entry to NewLogEntry handlers; notifyNewLogEntry creates a fresh one for
        /// each handler it calls.
        /// </summary>
        internal class NewLogEntryEventArgs : ILogEntryEventArgs
        {
            private ILogEntry logEntry;

            public NewLogEntryEventArgs(ILogEntry logEntry)
            {
                LogEntry = logEntry;
            }

            public ILogEntry LogEntry
            {
                get { return logEntry; }
                set { logEntry = value; }
            }
        }

        private static ILogger instance = null;
        public static ILogger Instance
        {
            get
            {
                // Created on first access, and the constructor loads the configuration and may
                // save it, so the first call can write the config file.
                if (instance == null) instance = new Logger();
                return instance;
            }
        }

        /// <summary>
        /// Writer and configuration state is guarded by syncLock; mailWriter and mailLogSource stay
        /// null until createMailWriter assigns both, and the logging methods test mailLogSource to
        /// decide whether to send mail.
        /// </summary>
        private static LogWriter mailWriter = null;
        private static LogSource mainLogSource = null;
        private static LogSource mailLogSource = null;
        private static FileTraceListener listener = null;
        private static TextFormatter formatter = null;
        private static readonly object syncLock = new object();
        private static System.Configuration.Configuration applicationConfig = null;
        /// <summary>
        /// Options section shared by the formatter, the listener and the property accessors below;
        /// setters change this object in place.
        /// </summary>
        private static LoggerConfigurationHandler rtLogFileOptions = null;
        private static LogWriter textWriter = null;

        /// <summary>
        /// Raised after each entry is written, from inside syncLock; notifyNewLogEntry decides per
        /// handler whether to call it directly or marshal it.
        /// </summary>
        public event NewLogEntryEventHandler NewLogEntry;

        private Logger()
        {
            applicationConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            // Reuse the Logger section group if the configuration has one, otherwise add an empty
            // one so the options section has a place to live.
            ConfigurationSectionGroup csg = applicationConfig.SectionGroups.Get("Logger");

            if (csg == null)
            {
                csg = new ConfigurationSectionGroup();
                applicationConfig.SectionGroups.Add("Logger", csg);
            }

            rtLogFileOptions = csg.Sections.Get("LogFileOptions") as LoggerConfigurationHandler;

            if (rtLogFileOptions == null)
            {
                rtLogFileOptions = new LoggerConfigurationHandler();
                csg.Sections.Add("LogFileOptions", rtLogFileOptions);

                // A missing section is created with the handler's defaults and saved right away,
                // so later starts find it in the file.
                applicationConfig.Save(ConfigurationSaveMode.Modified);
            }

            // The formatter and listener must exist before createWriter, which attaches listener
            // to the main source and reads SeverityLevel and PriorityLevel from rtLogFileOptions.
            formatter = new TextFormatter(rtLogFileOptions);
            listener = new FileTraceListener(formatter, rtLogFileOptions);

            createWriter();
        }

        public void SaveConfiguration()
        {
            // Writes option changes made through the setters back to the configuration file; until
            // then they last only for this process.
            lock (syncLock)
            {
                applicationConfig.Save();
            }
        }

        public Severity SeverityLevel
        {
            get
            {
                lock (syncLock)
                {
                    return rtLogFileOptions.SeverityLevel;
                }
            }
            set
            {
                lock (syncLock)
                {
                    // Rebuild only on a real change; createWriter takes syncLock again, which
                    // works because a C# lock is reentrant on the same thread. Setting the current
                    // value keeps the existing writer.
                    if (rtLogFileOptions.SeverityLevel != value)
                    {
                        rtLogFileOptions.SeverityLevel = value;

                        createWriter();
                    }
                }
            }
        }

        public Priority PriorityLevel
        {
            get
            {
                lock (syncLock)
                {
                    return rtLogFileOptions.PriorityLevel;
                }
            }
            set
            {
                lock (syncLock)
                {
                    // PriorityLevel is the upper bound of the writer's priority filter, so a
                    // change needs a new writer.
                    if (rtLogFileOptions.PriorityLevel != value)
                    {
                        rtLogFileOptions.PriorityLevel = value;

                        createWriter();
                    }
                }
            }
        }

        public string LogfileName
        {
            get
            {
                lock (syncLock)
                {
                    return rtLogFileOptions.LogfileName;
                }
            }
            set
            {
                lock (syncLock)
                {
                    // Unlike SeverityLevel and PriorityLevel, this and the following setters never
                    // call createWriter; they only update the options object the formatter and
                    // listener were constructed with.
                    rtLogFileOptions.LogfileName = value;
                }
            }
        }

        public string LogDirectory
        {
            get
            {
                lock (syncLock)
                {
                    return rtLogFileOptions.LogDirectory;
                }
            }
            set
            {
                lock (syncLock)
                {
                    rtLogFileOptions.LogDirectory = value;
                }
            }
        }
        public long MaxFileSize
        {
            get
            {
                lock (syncLock)
                {
                    return rtLogFileOptions.MaxFileSize;
                }
            }
            set
            {
                lock (syncLock)
                {
                    rtLogFileOptions.MaxFileSize = value;
                }
            }
        }

        public int MaxHistoryFiles
        {
            get
            {
                lock (syncLock)
                {
                    return rtLogFileOptions.MaxHistoryFiles;
                }
            }
            set
            {
                lock (syncLock)
                {
                    rtLogFileOptions.MaxHistoryFiles = value;
                }
            }
        }

        public bool LogThreadId
        {
            get
            {
                lock (syncLock)
                {
                    // The thread id, activity, namespace, class and source flags are each an
                    // element with an Enabled switch rather than a plain bool.
                    return rtLogFileOptions.LogThreadId.Enabled;
                }
            }
            set
            {
                lock (syncLock)
                {
                    rtLogFileOptions.LogThreadId.Enabled = value;
                }
            }
        }

        public bool LogActivity
        {
            get
            {
                lock (syncLock)
                {
                    return rtLogFileOptions.LogActivity.Enabled;
                }
            }
            set
            {
                lock (syncLock)
                {
                    rtLogFileOptions.LogActivity.Enabled = value;
                }
            }
        }

        public bool LogNamespace
        {
            get
            {
                lock (syncLock)
                {
                    return rtLogFileOptions.LogNamespace.Enabled;
                }
            }
            set
            {
                lock (syncLock)
                {
                    rtLogFileOptions.LogNamespace.Enabled = value;
                }
            }
        }
        public bool LogClass
        {
            get
            {
                lock (syncLock)
                {
                    return rtLogFileOptions.LogClass.Enabled;
                }
            }
            set
            {
                lock (syncLock)
                {
                    rtLogFileOptions.LogClass.Enabled = value;
                }
            }
        }

        public bool LogSource
        {
            get
            {
                lock (syncLock)
                {
                    return rtLogFileOptions.LogSource.Enabled;
                }
            }
            set
            {
                lock (syncLock)
                {
                    rtLogFileOptions.LogSource.Enabled = value;
                }
            }
        }

        public bool UseGMT
        {
            get
            {
                lock (syncLock)
                {
                    return rtLogFileOptions.UseGMT;
                }
            }
            set
            {
                lock (syncLock)
                {
                    rtLogFileOptions.UseGMT = value;
                }
            }
        }

        public void AddAdditionalHeaderInfo(string name, string info)
        {
            lock (syncLock)
            {
                // Delegates to the file listener, serialised with logging by syncLock.
                listener.AddAdditionalHeaderInfo(name, info);
            }
        }

        #region ILogger interface

        // Logs the exception with critical severity level and high priority
        public void Exception(Exception ex)
        {
            LogEntry entry;

            // Creating, writing and notifying all happen inside one lock, so entries reach the
            // file and subscribers in the same order, and a synchronously run handler holds up
            // other logging threads until it returns.
            lock (syncLock)
            {
                entry = new LogEntry(
                        System.Diagnostics.TraceEventType.Critical,
                        Priority.High,
                        ex);

                textWriter.Write(entry);

                // Mail is sent only after createMailWriter has set mailLogSource; it assigns
                // mailWriter in the same call.
                if (mailLogSource != null)
                    mailWriter.Write(entry);

                notifyNewLogEntry(entry);
            }
        }

        public void Exception(TraceEventType severity, Priority priority, Exception ex)
        {
            LogEntry entry;

            lock (syncLock)
            {
                // Same path as the one-argument overload, but with severity and priority chosen by
                // the caller.
                entry = new LogEntry(severity, priority, ex);
                textWriter.Write(entry);

                if (mailLogSource != null)
                    mailWriter.Write(entry);

                notifyNewLogEntry(entry);
            }
        }

        // critical or fatal message, high priority
        public void Critical(string message)
        {
            LogEntry entry;

            lock (syncLock)
            {
                // StackFrame(1, true) skips this method's own frame, so the entry records the
                // caller's frame, with file and line details where symbols are available.
                entry = new LogEntry(new StackFrame(1, true), TraceEventType.Critical, Priority.High, message);
                textWriter.Write(entry);

                if (mailLogSource != null)
                    mailWriter.Write(entry);

                notifyNewLogEntry(entry);
            }
        }

        // error message, high priority
        public void Error(string message)
        {
            LogEntry entry;

            lock (syncLock)
            {
                // Captures the caller's frame the same way as Critical.
                entry = new LogEntry(new StackFrame(1, true), TraceEventType.Error, Priority.High, message);
                textWriter.Write(entry);

                if (mailLogSource != null)
                    mailWriter.Write(entry);

                notifyNewLogEntry(entry);
            }
        }

        // warning message
        public void Warning(Priority priority, string message)
        {
            LogEntry entry;

            lock (syncLock)
            {
                // The caller chooses the priority here, so the writer's priority filter can drop
                // the entry from the file.
                entry = new LogEntry(new StackFrame(1, true), TraceEventType.Warning, priority, message);
                textWriter.Write(entry);

                if (mailLogSource != null)
                    mailWriter.Write(entry);

                notifyNewLogEntry(entry);
            }
        }

        // information message
        public void Information(Priority priority, string message)
        {
            LogEntry entry;

            lock (syncLock)
            {
                // Same frame capture and write path as Warning, with Information severity.
                entry = new LogEntry(new StackFrame(1, true), TraceEventType.Information, priority, message);
                textWriter.Write(entry);

                if (mailLogSource != null)
                    mailWriter.Write(entry);

                notifyNewLogEntry(entry);
            }
        }

        // debug messages are not written
        public void Debug(Priority priority, string message)
        {
        }
        #endregion

        /// <summary>
        /// Returns null before Instance is first used; since createWriter replaces textWriter on
        /// severity or priority changes, a reference kept by a caller can point at an outdated
        /// writer.
        /// </summary>
        public static LogWriter TextWriter
        {
            get { return textWriter; }
        }

        /// <summary>
        /// Builds a new textWriter from the current options instead of changing the old one, so
        /// severity and priority settings take effect together.
        /// </summary>
        private void createWriter()
        {
            lock (syncLock)
            {
                // Starting logger...
                mainLogSource
                    = new LogSource("MainSource", (SourceLevels)SeverityLevel);
                // The cast maps by numeric value, so each Severity is taken as the SourceLevels
                // value with the same number; the listener list is cleared and given only the
                // shared file listener.
                mainLogSource.Listeners.Clear();
                mainLogSource.Listeners.Add(listener);

                // create empty trace source
                LogSource empty = new LogSource("Empty");
                // Only one source is registered, under the key "*".
                Dictionary<string, LogSource> allTraceSources = new Dictionary<string, LogSource>();
                allTraceSources.Add("*", mainLogSource);

                List<ILogFilter> filters = new List<ILogFilter>();
                filters.Clear();
                // Entries pass only if their priority lies between 0 and (int)PriorityLevel
                // inclusive; with a level of 2, an entry of priority 3 is dropped. The writer gets
                // Empty as its all-events and not-processed sources, and mainLogSource as its
                // errors source.
                filters.Add(new PriorityFilter("Priority Filter", 0, (int)PriorityLevel));

                // creating Log-Writer
                textWriter = new LogWriter(
                    filters,
                    allTraceSources,
                    empty,
                    empty,
                    mainLogSource,
                    "Error",
                    false,
                    true
                    );
            }
        }

        /// <summary>
        /// Builds mailWriter in the same shape as createWriter, but around an e-mail listener, and
        /// sets mailLogSource so the logging methods start sending.
        /// </summary>
        private void createMailWriter()
        {
            lock (syncLock)
            {
                // Initialize the e-mail system
                EmailTraceListener emailTraceListener
                    = new EmailTraceListener(
                        "sender@company.example",
                        "customer@company.example",
                        "Application - ",
                        "",
                        "mail.company.example",
                        25,
                        new EmailTextFormatter("Testkunde"));

                // The mail source level is fixed at Critical and does not follow SeverityLevel.
                mailLogSource
                    = new LogSource("MailSource", SourceLevels.Critical);
                mailLogSource.Listeners.Clear();
                mailLogSource.Listeners.Add(emailTraceListener);

                // create empty trace source
                LogSource empty = new LogSource("Empty");

                Dictionary<string, LogSource> allTraceSources = new Dictionary<string, LogSource>();
                allTraceSources.Add("*", mailLogSource);

                List<ILogFilter> filters = new List<ILogFilter>();
                filters.Clear();
                // A fixed priority range is used here, so changing PriorityLevel does not affect
                // mail.
                filters.Add(new PriorityFilter("Priority Filter", 0, 3));

                // creating Log-Writer
                mailWriter = new LogWriter(
                    filters,
                    allTraceSources,
                    empty,
                    empty,
                    mailLogSource,
                    "Error",
                    false,
                    true
                    );
            }
        }

        private void notifyNewLogEntry(LogEntry entry)
        {
            // Copy the delegate first so that a subscriber leaving between the null test and the
            // loop cannot cause a call on null.
            NewLogEntryEventHandler newLogEntry = NewLogEntry;
            if (newLogEntry != null)
                foreach (Delegate handler in newLogEntry.GetInvocationList())
                {
                    NewLogEntryEventHandler e = (NewLogEntryEventHandler)handler;
                    // Handlers are taken one at a time so each can be marshalled on its own; a
                    // target implementing ISynchronizeInvoke, such as a Windows Forms control,
                    // reports whether it needs a thread switch.
                    ISynchronizeInvoke si = e.Target as ISynchronizeInvoke;
                    // The empty catch means a failing handler neither stops the remaining handlers
                    // nor reaches the code that logged.
                    try
                    {
                        if ((si != null) && si.InvokeRequired)
                        {
                            // BeginInvoke queues the call on the target's thread and returns at
                            // once, so that handler runs later, outside syncLock; the sender
                            // passed is always null.
                            si.BeginInvoke(e, new object[] { null, new NewLogEntryEventArgs(entry) });
                        }
                        else
                        {
                            e(null, new NewLogEntryEventArgs(entry));
                        }
                    }
                    catch { }
                }
        }
    }
}
