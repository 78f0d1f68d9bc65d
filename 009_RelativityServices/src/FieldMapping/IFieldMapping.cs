using System.Threading.Tasks;
using Relativity.Kepler.Services;

namespace Relativity.Services.FieldMapping
{
	/// <summary>
	/// Public interface for the Field Mapping Service
	/// </summary>
	[WebService("FieldMappingService")]
	[ServiceAudience(Audience.Public)]
	public interface IFieldMapping : System.IDisposable
	{
		/// <summary>
		/// Clears cached data.
		/// </summary>
		Task ClearCachedDataAsync();

		/// <summary>
		/// Retrieves all mapped fields.
		/// </summary>
		/// <param name="workspaceArtifactId">Workspace identifier.</param>
		/// <param name="fieldsToAppend">Fields to append into result.</param>
		/// <param name="dataSourceId">Data source identifier.</param>
		/// <returns>All mapped fields.</returns>
		Task<ExternalMapping[]> GetAllMappedFieldsAsync(int workspaceArtifactId, System.Guid[] fieldsToAppend, int dataSourceId);

		/// <summary>
		/// Retrieves automapped fields by artifact ids.
		/// </summary>
		/// <param name="workspaceArtifactId">Workspace identifier.</param>
		/// <returns>The guid of Automapped fields.</returns>
		Task<System.Guid[]> GetAutomappedFieldGuidsAsync(int workspaceArtifactId);

		/// <summary>
		/// Determines whether field mapping is available.
		/// </summary>
		/// <param name="workspaceArtifactId">Workspace identifier.</param>
		/// <returns>True if mapping is applicable.</returns>
		Task<bool> IsFieldMappingAvailableAsync(int workspaceArtifactId);

		/// <summary>
		/// Retrieves invariant fields.
		/// </summary>
		/// <param name="workspaceArtifactId">Workspace identifier.</param>
		/// <param name="catalogFieldsOnly">Use catalog fields only.</param>
		/// <returns>Array of invariant fields.</returns>
		Task<MappableSourceField[]> GetInvariantFieldsAsync(int workspaceArtifactId, bool catalogFieldsOnly = false);

		/// <summary>
		/// Retrieves the external mapping of a specified field.
		/// </summary>
		/// <param name="workspaceArtifactId">Workspace identifier.</param>
		/// <param name="fieldArtifactId">Field artifact identifier.</param>
		/// <param name="fieldSource">Field source.</param>
		/// <returns>External mapping model.</returns>
		Task<ExternalMapping> ReadExternalMappingAsync(int workspaceArtifactId, int fieldArtifactId, string fieldSource);

		/// <summary>
		/// Updates external mapping of a specified field.
		/// </summary>
		/// <param name="workspaceArtifactId">Workspace identifier.</param>
		/// <param name="model">External mapping model.</param>
		Task UpdateExternalMappingAsync(int workspaceArtifactId, ExternalMapping model);
	}
}
