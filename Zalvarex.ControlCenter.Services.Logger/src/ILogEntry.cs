using System;

namespace Zalvarex.ControlCenter.Services.Logger
{
   public interface ILogEntry
   {
      /// <summary>
      /// The namespace of the generating object (=class calling the Logger)
      /// </summary>
      string Namespace { get; }

      /// <summary>
      /// The class name of the generating object (=class calling the Logger)
      /// </summary>
      string Class { get; }

      /// <summary>
      /// The source code file, the method and the line where the logged
      /// command was executed
      /// </summary>
      string Source { get; }

      /// <summary>
      /// The assembly in which the object resides (=assembly calling the Logger)
      /// </summary>
      string ModuleName { get; }

      /// <summary>
      /// The file version of the assembly in which the object resides (=assembly calling the Logger)
      /// </summary>
      string FileVersion { get; }

      /// <summary>
      /// The file name of the assembly in which the object resides (=assembly calling the Logger)
      /// </summary>
      string FileName { get; }

      /// <summary>
      /// The message.
      /// </summary>
      string Message { get; }

      /// <summary>
      /// When the entry was created.
      /// </summary>
      DateTime TimeStamp { get; }
   }

   /// <summary>
   /// Event payload for NewLogEntry.
   /// </summary>
   public interface ILogEntryEventArgs
   {
      ILogEntry LogEntry { get; }
   }
}
