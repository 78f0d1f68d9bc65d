using System.Threading.Tasks;
using Relativity.Kepler.Services;

namespace Relativity.Services.DataGridCheckSyntax
{
	/// <summary>
	/// Toggles and runs syntax checks; CheckSyntaxAsync returns one result covering all given
	/// queries.
	/// </summary>
	[WebService("DataGridCheckSyntaxService")]
	[ServiceAudience(Audience.Public)]
	public interface IDataGridCheckSyntaxService : System.IDisposable
	{
		/// <summary>
		/// Gets the check syntax enabled.
		/// </summary>
		Task<bool> GetCheckSyntaxEnabledAsync();

		/// <summary>
		/// Sets the check syntax enabled.
		/// </summary>
		Task SetCheckSyntaxEnabledAsync(bool enabled);

		/// <summary>
		/// Validates the syntax from given queries if need.
		/// </summary>
		/// <param name="queries">The queries.</param>
		/// <returns>List of validation result.</returns>
		Task<CheckSyntaxResult> CheckSyntaxAsync(string[] queries);

		/// <summary>
		/// Gets the contextual help link URL.
		/// </summary>
		Task<string> GetContextualHelpLinkUrlAsync();
	}
}
