// Stand-in for Enterprise Library Common's configuration sources: the application's config file as the source a Tracer is given.
namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
	public interface IConfigurationSource
	{
	}

	public class SystemConfigurationSource : IConfigurationSource
	{
	}
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
	/// <summary>
	/// The logging settings of a configuration source (016 imports this namespace only).
	/// </summary>
	internal static class LoggingSettings
	{
	}
}
