using System.Collections.Generic;
using System.Threading.Tasks;
using Relativity.Kepler.Services;

namespace Relativity.Services.LoggingConfig
{
	/// <summary>
	/// Manager for the log4net configuration settings.
	/// </summary>
	[WebService("Logging Configuration Manager")]
	[ServiceAudience(Audience.Public)]
	public interface ILoggingConfigurationManager : System.IDisposable
	{
		/// <summary>
		/// Retrieves the log4net configuration, listing all available logging categories and their Thresholds
		/// </summary>
		/// <returns>log4net configuration data</returns>
		Task<ICollection<Configuration>> GetAllAsync();

		/// <summary>
		/// Creates or Updates a a log4net configuration category.
		/// </summary>
		/// <param name="configuration">Category Configuration definition</param>
		Task CreateAsync(Configuration configuration);

		/// <summary>
		/// Deletes a logging category
		/// </summary>
		/// <param name="configuration">Category</param>
		Task DeleteAsync(Configuration configuration);
	}
}
