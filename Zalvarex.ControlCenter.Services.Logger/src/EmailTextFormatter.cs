/*
 * Builds a plain multi-line text block for a log entry, starting with a Customer line and then one
 * labelled field per line, for use as a mail body. Entries created as this program's own LogEntry
 * also get module, version, file name and method lines, while other entries get only the common
 * fields. Severity names Information and Verbose are shortened to Info and Debug.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Zalvarex.ControlCenter.Services.Logger
{
	internal class EmailTextFormatter : Microsoft.Practices.EnterpriseLibrary.Logging.Formatters.TextFormatter
	{
		private string customer;
		public string Customer { get { return customer; } set { customer = value; } }

		public EmailTextFormatter( string customer )
		{
			this.Customer = customer;
		}

		public override string Format( Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry log )
		{
			// The unqualified name resolves to this namespace's LogEntry, so le is null for
			// entries built elsewhere and the extra lines are skipped.
			LogEntry le = log as LogEntry;

			string txt;
			txt = "Customer: " + Customer + System.Environment.NewLine;
			if ( le != null )
			{
				txt += "Module: " + le.ModuleName + " Version: " + le.FileVersion + System.Environment.NewLine;
				txt += "FileName: " + le.FileName + System.Environment.NewLine;
				txt += System.Environment.NewLine;
			}

			txt += "Date/Time: " + log.TimeStampString + System.Environment.NewLine;

			string severity;
			switch ( log.Severity.ToString() )
			{
				case "Information":
					severity = "Info";
					break;
				case "Verbose":
					severity = "Debug";
					break;
				default:
					severity = log.Severity.ToString();
					break;
			}

			txt += "Categories: ";
			foreach ( string s in log.Categories )
			{
				txt += s + " ";
			}
			txt += System.Environment.NewLine;

			txt += "Severity: " + severity + System.Environment.NewLine;
			// Priority is zero-padded to two digits: 1 prints as 01.
			txt += "Priority: " + log.Priority.ToString( "00" ) + System.Environment.NewLine;
			txt += "ThreadId: " + log.Win32ThreadId + System.Environment.NewLine;
			txt += "Activity: " + log.ActivityIdString + System.Environment.NewLine;

			if ( le != null )
			{
				txt += "Method: " + le.Namespace + System.Environment.NewLine;
			}

			txt += "Message: " + log.Message + System.Environment.NewLine;
			return txt;
		}
	}
}
