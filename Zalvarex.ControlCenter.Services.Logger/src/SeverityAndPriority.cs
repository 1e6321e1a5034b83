/*
 * Defines the logging thresholds. Severity values add one bit per level, so Debug (31) contains
 * Information (15), Warning, Error and Critical; All sets every bit and Off sets none. Priority
 * High is 0 and Low is 2.
 */
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Zalvarex.ControlCenter.Services.Logger
{
   /// <summary>
   /// Severity Levels
   /// </summary>
   public enum Severity
   {
      All = -1,
      Debug = 31,
      Information = 15,
      Warning = 7,
      Error = 3,
      Critical = 1,
      Off = 0
   };


   /// <summary>
   /// Priority Levels
   /// </summary>
   public enum Priority
   {
      Low = 2,
      Medium = 1,
      High = 0
   };
}
