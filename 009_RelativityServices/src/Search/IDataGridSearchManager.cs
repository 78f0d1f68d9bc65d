namespace Relativity.Services.Search
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using System.Threading.Tasks;

	using Relativity.Services.Field;
	using Relativity.Services.User;

	using Relativity.Kepler.Services;

	/// <summary>
	/// Provides CRUD functionality for Data Grid searches.
	/// </summary>
	[WebService("DataGrid Search Manager")]
	[ServiceAudience(Audience.Public)]
	public interface IDataGridSearchManager : IDisposable
	{
		/// <summary>
		/// Creates a Data Grid search.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="searchDTO">The search to create.</param>
		/// <returns>Artifact ID of the created search.</returns>
		Task<int> CreateSingleAsync(int workspaceArtifactID, DataGridSearch searchDTO);

		/// <summary>
		/// Reads a Data Grid search.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="searchArtifactID">Search artifact ID.</param>
		/// <returns>The requested search.</returns>
		Task<DataGridSearch> ReadSingleAsync(int workspaceArtifactID, int searchArtifactID);

		/// <summary>
		/// Updates a Data Grid search.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="searchDTO">The search to update.</param>
		/// <returns>A task.</returns>
		Task UpdateSingleAsync(int workspaceArtifactID, DataGridSearch searchDTO);

		/// <summary>
		/// Moves a search to a new parent container.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactID">Search artifact ID to move.</param>
		/// <param name="destinationContainerID">Destination container artifact ID.</param>
		/// <returns>Saved search move result.</returns>
		Task<SavedSearchMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID);

		/// <summary>
		/// Moves a search to a new parent container.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactID">Search artifact ID to move.</param>
		/// <param name="destinationContainerID">Destination container artifact ID.</param>
		/// <param name="cancel">Cancellation token.</param>
		/// <returns>Saved search move result.</returns>
		Task<SavedSearchMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID, CancellationToken cancel);

		/// <summary>
		/// Moves a search to a new parent container.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactID">Search artifact ID to move.</param>
		/// <param name="destinationContainerID">Destination container artifact ID.</param>
		/// <param name="progress">Section completion report.</param>
		/// <returns>Saved search move result.</returns>
		Task<SavedSearchMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID, IProgress<MoveProcessStateProgress> progress);

		/// <summary>
		/// Moves a search to a new parent container.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactID">Search artifact ID to move.</param>
		/// <param name="destinationContainerID">Destination container artifact ID.</param>
		/// <param name="cancel">Cancellation token.</param>
		/// <param name="progress">Section completion report.</param>
		/// <returns>Saved search move result.</returns>
		Task<SavedSearchMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID, CancellationToken cancel, IProgress<MoveProcessStateProgress> progress);

		/// <summary>
		/// Deletes a Data Grid search.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="searchArtifactID">Search artifact ID.</param>
		/// <returns>A task.</returns>
		Task DeleteSingleAsync(int workspaceArtifactID, int searchArtifactID);

		/// <summary>
		/// Copies a Data Grid search.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="searchArtifactID">Search artifact ID.</param>
		/// <returns>Reference to the copied search.</returns>
		Task<SavedSearchRef> CopySingleAsync(int workspaceArtifactID, int searchArtifactID);

		/// <summary>
		/// Executes a query for Data Grid searches.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="query">Query.</param>
		/// <returns>Result set.</returns>
		Task<DataGridSearchQueryResultSet> QueryAsync(int workspaceArtifactID, Query query);

		/// <summary>
		/// Executes a query for a subset of Data Grid searches.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="query">Query.</param>
		/// <param name="length">The length of subset.</param>
		/// <returns>Result set.</returns>
		Task<DataGridSearchQueryResultSet> QueryAsync(int workspaceArtifactID, Query query, int length);

		/// <summary>
		/// Gets the result set from a query subset using a query token.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="queryToken">The query token.</param>
		/// <param name="start">The starting point of the returning result set.</param>
		/// <param name="length">The length of subset.</param>
		/// <returns>Result set.</returns>
		Task<DataGridSearchQueryResultSet> QuerySubsetAsync(int workspaceArtifactID, string queryToken, int start, int length);

		/// <summary>
		/// Gets the search owners.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <returns>The search owners.</returns>
		Task<List<UserRef>> GetSearchOwnersAsync(int workspaceArtifactID);

		/// <summary>
		/// Gets the fields available as search includes.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <returns>The include fields.</returns>
		Task<List<FieldRef>> GetSearchIncludesAsync(int workspaceArtifactID);

		/// <summary>
		/// Gets the fields for the search result view.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactTypeID">Artifact type ID.</param>
		/// <returns>The search result view fields.</returns>
		Task<SearchResultViewFields> GetFieldsForSearchResultViewAsync(int workspaceArtifactID, int artifactTypeID);

		/// <summary>
		/// Gets the fields for the search result view of a search.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactTypeID">Artifact type ID.</param>
		/// <param name="searchArtifactID">Search artifact ID.</param>
		/// <returns>The search result view fields.</returns>
		Task<SearchResultViewFields> GetFieldsForSearchResultViewAsync(int workspaceArtifactID, int artifactTypeID, int searchArtifactID);

		/// <summary>
		/// Gets the fields for an object criteria collection.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="field">The field.</param>
		/// <param name="artifactTypeID">Artifact type ID.</param>
		/// <returns>The fields.</returns>
		Task<List<FieldRef>> GetFieldsForObjectCriteriaCollectionAsync(int workspaceArtifactID, FieldRef field, int artifactTypeID);

		/// <summary>
		/// Gets the fields for a criteria condition.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactTypeID">Artifact type ID.</param>
		/// <returns>The fields.</returns>
		Task<List<FieldRef>> GetFieldsForCriteriaConditionAsync(int workspaceArtifactID, int artifactTypeID);

		/// <summary>
		/// Gets the e-mail link URL of a search.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="searchArtifactID">Search artifact ID.</param>
		/// <returns>The link URL.</returns>
		Task<string> GetEmailToLinkUrlAsync(int workspaceArtifactID, int searchArtifactID);

		/// <summary>
		/// Gets the saved searches referenced by a search.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="searchArtifactID">Search artifact ID.</param>
		/// <returns>The referenced saved search artifact IDs.</returns>
		Task<List<int>> GetReferencedSavedSearchesAsync(int workspaceArtifactID, int searchArtifactID);

		/// <summary>
		/// Gets the access status of a search.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactID">Search artifact ID.</param>
		/// <param name="ancestorArtifactIDs">Ancestor artifact IDs.</param>
		/// <returns>The access status.</returns>
		Task<SearchAccessStatus> GetAccessStatusAsync(int workspaceArtifactID, int artifactID, List<int> ancestorArtifactIDs);
	}
}
