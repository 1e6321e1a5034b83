/*
 * Turns an Enterprise Library log entry into one text line made of a timestamp, a severity tag, a
 * priority tag, optional fields and the message. The injected LoggerConfigurationHandler supplies
 * the date format and, for each optional field, whether it is enabled and how its value is
 * formatted. Namespace, class and source values come only from entries of the richer LogEntry
 * type.
 */
using System;

using Microsoft.Practices.EnterpriseLibrary.Logging;

using System.Text;
using System.Diagnostics;

namespace Zalvarex.ControlCenter.Services.Logger
{
    /// <summary>
    /// Formatter, which creates string for logging.
    /// </summary>
    internal class TextFormatter : Microsoft.Practices.EnterpriseLibrary.Logging.Formatters.TextFormatter
    {
        /// <summary>
        /// Format reads this without a null check, so a null passed to the constructor fails on the
        /// first Format call.
        /// </summary>
        private LoggerConfigurationHandler configuration;


        //--------------------------------------------------
        // METHODS
        //--------------------------------------------------
        public TextFormatter(LoggerConfigurationHandler configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// Formats the log entry.
        /// </summary>
        /// <param name="entry">Entry with log data.</param>
        /// <returns>Formates string for logging.</returns>
        public override string Format(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry entry)
        {
            // Result string
            StringBuilder result = new StringBuilder();

            // Add time stamp
            result.AppendFormat("->[{0}] ", configuration.FormatDateTime(entry.TimeStamp));

            // Add log type
            switch (entry.Severity)
            {
                // Severity maps to one-letter tags, with Verbose written as D; any other
                // TraceEventType, such as Start or Stop, falls to the default.
                case TraceEventType.Information:
                    result.Append("[I] ");
                    break;

                case TraceEventType.Warning:
                    result.Append("[W] ");
                    break;

                case TraceEventType.Error:
                    result.Append("[E] ");
                    break;

                case TraceEventType.Critical:
                    result.Append("[C] ");
                    break;

                case TraceEventType.Verbose:
                    result.Append("[D] ");
                    break;

                // U marks a severity that has no tag of its own.
                default:
                    result.Append("[U] ");
                    break;
            }

            // Add priority
            switch (entry.Priority)
            {
                // Priority is an int on the entry and is compared against the Priority enum
                // values; for example, an Information entry with High priority so far reads
                // "->[stamp] [I] [H] ".
                case (int)Priority.High:
                    result.Append("[H] ");
                    break;

                case (int)Priority.Medium:
                    result.Append("[M] ");
                    break;

                case (int)Priority.Low:
                    result.Append("[L] ");
                    break;

                // Any priority that equals none of the three enum values gets U.
                default:
                    result.Append("[U] ");
                    break;
            }

            // Optional fields follow the tags with no separator added here, so any spacing must
            // come from FormatValue.
            if (configuration.LogThreadId.Enabled)
            {
                result.Append(configuration.LogThreadId.FormatValue(entry.Win32ThreadId));
            }

            if (configuration.LogActivity.Enabled)
            {
                result.Append(configuration.LogActivity.FormatValue(entry.ActivityIdString));
            }

            // The as cast yields null for entries that are not the richer LogEntry type, and those
            // entries take the else branch.
            LogEntry advancedEntry = entry as LogEntry;
            if (advancedEntry != null)
            {
                if (configuration.LogNamespace.Enabled)
                {
                    result.Append(configuration.LogNamespace.FormatValue(advancedEntry.Namespace));
                }

                if (configuration.LogClass.Enabled)
                {
                    result.Append(configuration.LogClass.FormatValue(advancedEntry.Class));
                }

                if (configuration.LogSource.Enabled)
                {
                    result.Append(configuration.LogSource.FormatValue(advancedEntry.Source));
                }
            }
            else
            {
                // Namespace and source are formatted from empty strings here whether or not those
                // fields are enabled, and no class field is written.
                result.Append(configuration.LogNamespace.FormatValue(""));
                result.Append(configuration.LogSource.FormatValue(""));
            }
            // Write message
            result.Append(entry.Message);
            // Each entry ends with the platform newline, so consecutive entries land on separate
            // lines.
            result.AppendFormat(Environment.NewLine);

            return result.ToString();
        }
    }
}
