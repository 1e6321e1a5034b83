/*
 * Enterprise Library tracer preset with an empty operation name, writing through Logger.TextWriter
 * and using system configuration.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Zalvarex.ControlCenter.Services.Logger
{
    public class Tracer : Microsoft.Practices.EnterpriseLibrary.Logging.Tracer
    {
        public Tracer()
            : base("", Logger.TextWriter, new SystemConfigurationSource())
        {
        }
    }
}
