using Relativity.Services.DataContracts.DTOs.Results;
using System.Collections.Generic;
using System.Threading.Tasks;
using Relativity.Kepler.Services;

namespace Relativity.Services.FieldManager
{
	/// <summary>
	/// Public interface for the Field Manager Service
	/// </summary>
	[WebService("Field Manager Service")]
	[ServiceAudience(Audience.Public)]
	public interface IFieldManager : System.IDisposable
	{
		/// <summary>
		/// Retrieves all the fields for the BeginBates Field requirements for a Dynamic Object.
		/// </summary>
		/// <param name="workspaceArtifactId">Workspace Identifier.</param>
		/// <returns>A collection of field ref.</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: none. Fields that can <br />
		/// only be used in the fields parameter of QueryRequest: none. Fields that can only be used <br /> in the <br />
		/// condition parameter of QueryRequest: none.</remarks>
		Task<List<Relativity.Services.Field.FieldRef>> RetrieveBeginBatesFieldsAsync(int workspaceArtifactId);

		/// <summary>
		/// Retrieves the ArtifactViewField id of given field.
		/// </summary>
		/// <param name="workspaceArtifactId">Workspace identifier.</param>
		/// <param name="fieldArtifactId">Field artifact id.</param>
		///<returns>ArtifactViewField id.</returns>
		Task<int?> RetrieveArtifactViewFieldIdAsync(int workspaceArtifactId, int fieldArtifactId);

		/// <summary>
		/// Update the filter type of given field.
		/// </summary>
		/// <param name="workspaceArtifactId">Workspace identifier.</param>
		/// <param name="artifactViewFieldId">ArtifactViewFieldId.</param>
		/// <param name="filterType">Artifact identifier.</param>
		Task UpdateFilterTypeAsync(int workspaceArtifactId, int artifactViewFieldId, string filterType);

		/// <summary>
		/// Set the OverlayBehavior to provided field id in given workspace.
		/// </summary>
		/// <param name="workspaceArtifactId">Workspace identifier.</param>
		/// <param name="fieldArtifactId">Field artifact Id.</param>
		/// <param name="fieldOverlayBehavior">OverlayBehavior.</param>
		Task SetOverlayBehaviorAsync(int workspaceArtifactId, int fieldArtifactId, bool fieldOverlayBehavior);
        /// <summary>
        /// Set the PropagateTo to provided field id in given workspace.
        /// </summary>
        /// <param name="workspaceArtifactId">Workspace identifier.</param>
        /// <param name="fieldArtifactId">Field artifact Id.</param>
        /// <param name="relationalFieldArtifactIDs">List of Relational Field Ids</param>
        Task SetPropagateToAsync(int workspaceArtifactId, int fieldArtifactId, IEnumerable<int> relationalFieldArtifactIDs);

        /// <summary>
        /// Retrieves a list of unique values for the given field in a workspace.
        /// </summary>
        /// <param name="workspaceId">Workspace identifier.</param>
        /// <param name="artifactTypeId">Artifact type identifier.</param>
        /// <param name="fieldName">Field name.</param>
        /// <returns>A list of unique values for a field.</returns>
        Task<UniqueFieldValuesResult> RetrieveUniqueFieldValuesAsync(int workspaceId, int artifactTypeId, string fieldName);
	}
}
