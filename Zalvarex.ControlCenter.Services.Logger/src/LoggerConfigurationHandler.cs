/*
 * Holds the logger's settings as a configuration section, with defaults for the file name,
 * directory, levels, size limits and the optional log columns. The default file name comes from
 * the entry assembly's file, falling back to the calling assembly, so Control.exe yields
 * Control.log. Each scalar setter stores a value only when it differs and then raises a private
 * modified flag, which IsModified reports alongside the base state. Column elements cache a value
 * format and a padded title, rebuilt whenever their width, alignment or enabled state changes and
 * again after loading.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Zalvarex.ControlCenter.Services.Logger
{
   internal class LoggerConfigurationHandler : ConfigurationSection
   {
      bool modified = false;

      public LoggerConfigurationHandler()
      {
         string info;
         Assembly dependentAsm = Assembly.GetEntryAssembly();
         if ( dependentAsm == null )
         {
            dependentAsm = Assembly.GetCallingAssembly();
         }
         if ( dependentAsm == null )
         {
            info = "Logger.log";
         }
         else
         {
            FileVersionInfo FileVersion = FileVersionInfo.GetVersionInfo( dependentAsm.Location );
            info = Path.GetFileNameWithoutExtension( FileVersion.FileName ) + ".log";
         }
         // LogDirectory defaults to ".", which resolves against the current working directory; the
         // five column elements start with their subclasses' defaults.
         this.Properties.Add( new ConfigurationProperty( "LogDirectory", typeof( string ), (Object)"." ) );
         this.Properties.Add( new ConfigurationProperty( "LogfileName", typeof( string ), (Object)info ) );
         this.Properties.Add( new ConfigurationProperty( "LogThreadId", typeof( LogThreadId ), new LogThreadId() ) );
         this.Properties.Add( new ConfigurationProperty( "LogActivity", typeof( LogActivity ), new LogActivity() ) );
         this.Properties.Add( new ConfigurationProperty( "LogNamespace", typeof( LogNamespace ), new LogNamespace() ) );
         this.Properties.Add( new ConfigurationProperty( "LogClass", typeof( LogClass ), new LogClass() ) );
         this.Properties.Add( new ConfigurationProperty( "LogSource", typeof( LogSrc ), new LogSrc() ) );
      }

      public LoggerConfigurationHandler( string logfileName, string logDirectory, Severity severityLevel, Priority priorityLevel, long maxFileSize, int maxHistoryFiles )
         : this()
      {
         // Assigns through the setters, so any value that differs from the default sets the
         // modified flag.
         LogfileName = logfileName;
         LogDirectory = logDirectory;
         SeverityLevel = severityLevel;
         PriorityLevel = priorityLevel;
         MaxFileSize = maxFileSize;
         MaxHistoryFiles = maxHistoryFiles;
      }

      /// <summary>
      /// Up to 60 characters, with the empty name also passing this validator; colon, slash and
      /// wildcard characters are rejected.
      /// </summary>
      [
         StringValidator( MinLength = 0, MaxLength = 60, InvalidCharacters = ":?*<>/'\"|" ),
      ]
      public string LogfileName
      {
         get { return (string)this[ "LogfileName" ]; }
         set
         {
            if ( value != (string)this[ "LogfileName" ] )
            {
               this[ "LogfileName" ] = value;
               modified = true;
            }
         }
      }

      /// <summary>
      /// Unlike LogfileName, colon and slash are allowed, so absolute paths fit.
      /// </summary>
      [
      StringValidator( MinLength = 1, MaxLength = 1024, InvalidCharacters = "?*<>'\"|" ),
      ConfigurationProperty( "LogDirectory", DefaultValue = ".", IsRequired = false ),
      ]
      public string LogDirectory
      {
         get { return (string)this[ "LogDirectory" ]; }
         set
         {
            if ( value != (string)this[ "LogDirectory" ] )
            {
               this[ "LogDirectory" ] = value;
               modified = true;
            }
         }
      }

      [
      ConfigurationProperty( "SeverityLevel", DefaultValue = Severity.Information ),
      ]
      public Severity SeverityLevel
      {
         get { return (Severity)this[ "SeverityLevel" ]; }
         set
         {
            if ( value != (Severity)this[ "SeverityLevel" ] )
            {
               this[ "SeverityLevel" ] = value;
               modified = true;
            }
         }
      }

      [
      ConfigurationProperty( "PriorityLevel", DefaultValue = Priority.High ),
      ]
      public Priority PriorityLevel
      {
         get { return (Priority)this[ "PriorityLevel" ]; }
         set
         {
            if ( value != (Priority)this[ "PriorityLevel" ] )
            {
               this[ "PriorityLevel" ] = value;
               modified = true;
            }
         }
      }

      /// <summary>
      /// Size in bytes from 1 KiB to 1 GiB, default 1 MiB; FileTraceListener rotates once the open
      /// file is larger than this.
      /// </summary>
      [
         LongValidator( MinValue = 1024L, MaxValue = 1073741824L ),
         ConfigurationProperty( "MaxFileSize", DefaultValue = 1048576L )
      ]
      public long MaxFileSize
      {
         get { return (long)this[ "MaxFileSize" ]; }
         set
         {
            if ( value != (long)this[ "MaxFileSize" ] )
            {
               this[ "MaxFileSize" ] = value;
               modified = true;
            }
         }
      }

      /// <summary>
      /// Zero to 100 numbered copies; with 0 every numbered copy and the old base file are deleted
      /// on rotation.
      /// </summary>
      [
         IntegerValidator( MinValue = 0, MaxValue = 100 ),
         ConfigurationProperty( "MaxHistoryFiles", DefaultValue = 10 )
      ]
      public int MaxHistoryFiles
      {
         get { return (int)this[ "MaxHistoryFiles" ]; }
         set
         {
            if ( value != (int)this[ "MaxHistoryFiles" ] )
            {
               this[ "MaxHistoryFiles" ] = value;
               modified = true;
            }
         }
      }

      [
         ConfigurationProperty( "UseGMT", DefaultValue = false )
      ]
      public bool UseGMT
      {
         get { return (bool)this[ "UseGMT" ]; }
         set
         {
            if ( value != (bool)this[ "UseGMT" ] )
            {
               this[ "UseGMT" ] = value;
               modified = true;
            }
         }
      }

      /// <summary>
      /// Column setters replace the whole element without touching the modified flag.
      /// </summary>
      public LogThreadId LogThreadId
      {
         get { return (LogThreadId)this[ "LogThreadId" ]; }
         set { this[ "LogThreadId" ] = value; }
      }

      public LogActivity LogActivity
      {
         get { return (LogActivity)this[ "LogActivity" ]; }
         set { this[ "LogActivity" ] = value; }
      }

      public LogNamespace LogNamespace
      {
         get { return (LogNamespace)this[ "LogNamespace" ]; }
         set { this[ "LogNamespace" ] = value; }
      }

      public LogClass LogClass
      {
         get { return (LogClass)this[ "LogClass" ]; }
         set { this[ "LogClass" ] = value; }
      }

      public LogSrc LogSource
      {
         get { return (LogSrc)this[ "LogSource" ]; }
         set { this[ "LogSource" ] = value; }
      }

      /// <summary>
      /// With UseGMT the value is formatted as passed, so it is UTC only if the caller passes UTC.
      /// Otherwise ToLocalTime converts it, which leaves a value already marked local unchanged.
      /// </summary>
      public string FormatDateTime( DateTime datetime )
      {
         return string.Format( "{0:yyyy-MM-dd HH:mm:ss}", ( UseGMT ? datetime : datetime.ToLocalTime() ) );
      }

      /// <summary>
      /// True when the base class tracks a change or a setter here changed a value.
      /// </summary>
      protected override bool IsModified()
      {
         if ( base.IsModified() )
         {
            return true;
         }
         return modified;
      }
   }

   /// <summary>
   /// Settings for one optional log column: title, enabled flag, width and alignment, plus cached
   /// format strings derived from them.
   /// </summary>
   internal class ColumnConfigElement : ConfigurationElement
   {
      private bool modified = false;
      private string valueFormat = "";
      private string header = "";

      public enum Alignments { Left, Right };

      public ColumnConfigElement()
      {
      }

      /// <summary>
      /// ConfigurationChanged has to run after all four properties exist, because it reads Title,
      /// Width and Alignment; the parameterless constructor adds no properties.
      /// </summary>
      public ColumnConfigElement( string title, bool enabled, int width, Alignments alignment )
      {
         Properties.Add( new ConfigurationProperty( "Title", typeof( string ), title ) );
         Properties.Add( new ConfigurationProperty( "Enabled", typeof( bool ), enabled ) );
         Properties.Add( new ConfigurationProperty( "Width", typeof( int ), width ) );
         Properties.Add( new ConfigurationProperty( "Alignment", typeof( Alignments ), alignment ) );
         ConfigurationChanged();
      }

      public bool Enabled
      {
         get { return (bool)this[ "Enabled" ]; }
         set
         {
            if ( (bool)this[ "Enabled" ] != value )
            {
               this[ "Enabled" ] = value;
               ConfigurationChanged();
               modified = true;
            }
         }
      }

      [
         IntegerValidator( MinValue = 1, MaxValue = 100 ),
      ]
      public int Width
      {
         get { return (int)this[ "Width" ]; }
         set
         {
            if ( (int)this[ "Width" ] != value )
            {
               this[ "Width" ] = value;
               ConfigurationChanged();
               modified = true;
            }
         }
      }

      internal Alignments Alignment
      {
         get { return (Alignments)this[ "Alignment" ]; }
         set
         {
            if ( (Alignments)this[ "Alignment" ] != value )
            {
               this[ "Alignment" ] = value;
               ConfigurationChanged();
               modified = true;
            }
         }
      }

      /// <summary>
      /// Values longer than Width are cut, not wrapped. Example: width 6, right-aligned, "42" gives
      /// "[    42] " and "1234567" gives "[123456] ".
      /// </summary>
      public string FormatValue( string value )
      {
         return string.Format( valueFormat, value.Length > Width ? value.Remove( Width ) : value );
      }

      public string Header
      {
         get { return header; }
      }

      private void ConfigurationChanged()
      {
         // Width 6 gives "[{0,6}] " for right alignment and "[{0,-6}] " for left.
         if ( Alignment == Alignments.Right )
         {
            valueFormat = "[{0," + Width.ToString() + "}] ";
         }
         else
         {
            valueFormat = "[{0,-" + Width.ToString() + "}] ";
         }
         // A space plus the title cut to Width and padded to Width+2 makes the header Width+3
         // wide, the same as a formatted value "[" + Width + "] ". Example: "Thread" at width 6
         // gives " Thread  ".
         header = string.Format( " {0,-" + ( Width + 2 ).ToString() + "}", ( ( (string)this[ "Title" ] ).Length > Width ? ( (string)this[ "Title" ] ).Remove( Width ) : (string)this[ "Title" ] ) );
      }

      /// <summary>
      /// Rebuilds the cached strings after values are read from the configuration file, since they
      /// may differ from the constructor defaults.
      /// </summary>
      protected override void PostDeserialize()
      {
         base.PostDeserialize();
         ConfigurationChanged();
      }

      protected override bool IsModified()
      {
         if ( base.IsModified() )
         {
            return true;
         }
         return modified;
      }
   }

   internal class LogThreadId : ColumnConfigElement
   {
      /// <summary>
      /// Defaults: thread id on, right-aligned in 6; activity off, 36; namespace on, 50; class off,
      /// 30; source on, 50.
      /// </summary>
      public LogThreadId()
         : base( "Thread", true, 6, Alignments.Right )
      {
      }
   }

   internal class LogActivity : ColumnConfigElement
   {
      public LogActivity()
         : base( "Activity", false, 36, Alignments.Left )
      {
      }
   }

   internal class LogNamespace : ColumnConfigElement
   {
      public LogNamespace()
         : base( "Namespace", true, 50, Alignments.Left )
      {
      }
   }

   internal class LogClass : ColumnConfigElement
   {
      public LogClass()
         : base( "Class", false, 30, Alignments.Left )
      {
      }
   }

   internal class LogSrc : ColumnConfigElement
   {
      public LogSrc()
         : base( "Source", true, 50, Alignments.Left )
      {
      }
   }
}
