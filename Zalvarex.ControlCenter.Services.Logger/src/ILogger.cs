using System;

namespace Zalvarex.ControlCenter.Services.Logger
{
   /// <summary>
   /// Configuration and runtime data of the Logger
   /// including the logfiles.
   /// </summary>
   public interface ILogger
   {
      /// <summary>
      /// Raised for each new log entry; the arguments carry the entry.
      /// </summary>
      event NewLogEntryEventHandler NewLogEntry;

      /// <summary>
      /// Persists the current settings to the application configuration.
      /// </summary>
      void SaveConfiguration();
      
      Severity SeverityLevel { get; set; }

      Priority PriorityLevel { get; set; }

      string LogfileName { get; set; }

      string LogDirectory { get; set; }

      long MaxFileSize { get; set; }

      int MaxHistoryFiles { get; set; }

      /// <summary>
      /// Column switches; each one changes which fields appear in the file's column header and in
      /// each entry.
      /// </summary>
      bool LogThreadId { get; set; }

      bool LogActivity { get; set; }

      bool LogNamespace { get; set; }

      bool LogClass { get; set; }

      bool LogSource { get; set; }

      bool UseGMT { get; set; }

      /// <summary>
      /// Adds a named line to headers of log files created later. If the name already exists, the
      /// earlier value is kept.
      /// </summary>
      void AddAdditionalHeaderInfo( string name, string info );

      /// <summary>
      /// Logs an exception
      /// Error: Exception ex.Message
      /// </summary>
      /// <param name="ex">the exception</param>
      void Exception( Exception ex );

      /// <summary>
      /// Logs an exception
      /// Severity: Exception ex.Message
      /// </summary>
      /// <param name="severity">severity of the log entry</param>
      /// <param name="priority">priority of the log entry</param>
      /// <param name="ex">the exception</param>
      void Exception( System.Diagnostics.TraceEventType severity, Priority priority, Exception ex );

      /// <summary>
      /// Logs a critical message
      /// </summary>
      /// <param name="message">message (optionally formatted)</param>
      void Critical( string message );

      /// <summary>
      /// Logs an error
      /// </summary>
      /// <param name="message">message (optionally formatted)</param>
      void Error( string message );

      /// <summary>
      /// Logs a warning
      /// </summary>
      /// <param name="priority">priority</param>
      /// <param name="message">message (optionally formatted)</param>
      void Warning( Priority priority, string message );

      /// <summary>
      /// Logs an information
      /// </summary>
      /// <param name="priority">priority</param>
      /// <param name="message">message (optionally formatted)</param>
      void Information( Priority priority, string message );

      /// <summary>
      /// Logs a debug message
      /// </summary>
      /// <param name="priority">priority</param>
      /// <param name="message">message (optionally formatted)</param>
      void Debug( Priority priority, string message );
   }
}
