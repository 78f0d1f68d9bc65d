using System.Collections.Generic;
using System.Threading.Tasks;
using Relativity.Kepler.Services;
using Relativity.Kepler.Services.Audit;

namespace Relativity.Services.LoggingConfig
{
	/// <summary>
	/// Provides methods for managing logging rules for the Relativity.Logging.LogManager.
	/// Methods of the LoggingRuleManager will generally only be used by a system administrator.
	/// </summary>
	[WebService("Logging Rule Manager")]
	[ServiceAudience(Audience.Private)]
	public interface ILoggingRuleManager : System.IDisposable
	{
		/// <summary>
		/// Retrieves all the current logging rules.
		/// </summary>
		/// <returns>All current logging rules.</returns>
		Task<ICollection<Rule>> GetAllAsync();

		/// <summary>
		/// Creates a logging rule based on a rule DTO.
		/// </summary>
		/// <param name="rule">The rule to create.</param>
		Task CreateAsync(Rule rule);

		/// <summary>
		/// Deletes a logging rule based on a rule DTO.
		/// </summary>
		/// <param name="rule">The rule to delete.</param>
		Task DeleteAsync(Rule rule);
	}
}
