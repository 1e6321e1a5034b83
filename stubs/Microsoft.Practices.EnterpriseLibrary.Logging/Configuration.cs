// Stand-in for Enterprise Library Common's configuration sources: sections come from the application's config file.
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
	public interface IConfigurationSource
	{
		ConfigurationSection GetSection( string sectionName );
	}

	public class SystemConfigurationSource : IConfigurationSource
	{
		public ConfigurationSection GetSection( string sectionName )
		{
			return ConfigurationManager.GetSection( sectionName ) as ConfigurationSection;
		}
	}
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
	/// <summary>
	/// Name of the logging settings section in a configuration source (016 imports this namespace only).
	/// </summary>
	internal static class LoggingSettings
	{
		public const string SectionName = "loggingConfiguration";
	}
}
