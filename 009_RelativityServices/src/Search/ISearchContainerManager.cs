namespace Relativity.Services.Search
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using Relativity.Kepler.Services;
	using Relativity.Services.DataContracts.DTOs.Search;
	using Relativity.Services.Field;
	using Relativity.Services.User;

	/// <summary>
	/// Provides CRUD functionality for search containers.
	/// </summary>
	[WebService("Search Container Manager")]
	[ServiceAudience(Audience.Internal)]
	public interface ISearchContainerManager : IDisposable
	{
		/// <summary>
		/// Creates a search container.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity workspace artifact ID.</param>
		/// <param name="searchContainer">The search container to create.</param>
		/// <returns>Artifact ID of the created search container.</returns>
		Task<int> CreateSingleAsync(int workspaceArtifactID, SearchContainer searchContainer);

		/// <summary>
		/// Updates a search container.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity workspace artifact ID.</param>
		/// <param name="searchContainer">The search container to update.</param>
		/// <returns>A task.</returns>
		Task UpdateSingleAsync(int workspaceArtifactID, SearchContainer searchContainer);

		/// <summary>
		/// Deletes a search container.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity workspace artifact ID.</param>
		/// <param name="searchContainerArtifactID">The artifact ID of the search container.</param>
		/// <returns>A task.</returns>
		Task DeleteSingleAsync(int workspaceArtifactID, int searchContainerArtifactID);

		/// <summary>
		/// Execute a query to obtain a subset of the resulting semantic search containers.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity Workspace Artifact ID.</param>
		/// <param name="query">Query.</param>
		/// <param name="length">The length of subset.</param>
		/// <returns>Result set.</returns>
		Task<SearchContainerQueryResultSet> QueryAsync(int workspaceArtifactID, Query query, int length);

		/// <summary>
		/// Execute a query to obtain a subset of the resulting semantic search containers.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity Workspace Artifact ID.</param>
		/// <param name="query">Query.</param>
		/// <returns>Result set.</returns>
		Task<SearchContainerQueryResultSet> QueryAsync(int workspaceArtifactID, Query query);

		/// <summary>
		/// Get the result set from query subset along with query token.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="queryToken">The query token.</param>
		/// <param name="start">The starting point of the returning result set.</param>
		/// <param name="length">The length of subset.</param>
		/// <returns>The result set with query token.</returns>
		Task<SearchContainerQueryResultSet> QuerySubsetAsync(int workspaceArtifactID, string queryToken, int start, int length);

		/// <summary>
		/// Gets a search container from its artifact id.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity workspace artifact ID.</param>
		/// <param name="searchContainerArtifactID">The artifact ID of the search container.</param>
		/// <returns>The requested search container.</returns>
		Task<SearchContainer> ReadSingleAsync(int workspaceArtifactID, int searchContainerArtifactID);

		/// <summary>
		/// Retrieves the <see cref="SavedSearch"/> and <see cref="SearchContainer"/> objects that are in the given container (<see cref="SearchContainerRef"/> object).
		/// </summary>
		/// <param name="workspaceArtifactID">The artifact ID of the workspace.</param>
		/// <param name="searchContainer">Reference to a <see cref="SearchContainer"/> object.</param>
		/// <returns>Specified Search Container.</returns>
		Task<SearchContainerItemCollection> GetSearchContainerItemsAsync(int workspaceArtifactID, SearchContainerRef searchContainer);

		/// <summary>
		/// Retrieves all child <see cref="SearchContainer"/> objects of the specified container (<see cref="SearchContainerRef"/> object).
		/// </summary>
		/// <param name="workspaceArtifactID">The artifact ID of the workspace.</param>
		/// <param name="searchContainer">Reference to a <see cref="SearchContainer"/> object.</param>
		/// <returns>Specified Search Container.</returns>
		Task<SearchContainerItemCollection> GetChildSearchContainersAsync(int workspaceArtifactID, SearchContainerRef searchContainer);

		/// <summary>
		/// Represents each search container as a TreeNode.
		/// </summary>
		/// <param name="workspaceArtifactID">The artifact ID of the workspace.</param>
		/// <param name="expandedNodes">List of search containers. Is what expands the Tree.</param>
		/// <returns>List of SearchContainers.</returns>
		Task<SearchContainerItemCollection> GetSearchContainerTreeAsync(int workspaceArtifactID, List<int> expandedNodes);

		/// <summary>
		/// Represents each search container as a TreeNode.
		/// </summary>
		/// <param name="workspaceArtifactID">The artifact ID of the workspace.</param>
		/// <param name="expandedNodes">List of search containers. Is what expands the Tree.</param>
		/// <param name="selectedNode">The 'selected' or, in other words, the 'active' node.</param>
		/// <returns>List of SearchContainers.</returns>
		Task<SearchContainerItemCollection> GetSearchContainerTreeAsync(int workspaceArtifactID, List<int> expandedNodes, int? selectedNode);

		/// <summary>
		/// Represents each search container as a TreeNode with index search name filtering.
		/// </summary>
		/// <param name="workspaceArtifactId">The artifact ID of the workspace.</param>
		/// <param name="searchCondition">Filtering condition for search names.</param>
		/// <returns>List of SearchContainers.</returns>
		Task<SearchContainerItemCollection> GetFilteredSearchContainerTreeAsync(int workspaceArtifactId, string searchCondition);

		/// <summary>
		/// Represents each search container as a TreeNode with advanced options for filtering from UI.
		/// </summary>
		/// <param name="workspaceArtifactID">The artifact ID of the workspace.</param>
		/// <param name="filter">All the filter parameters for the search container tree.</param>
		/// <returns>List of SearchContainers.</returns>
		Task<SearchContainerItemCollection> GetFilteredWithAdvancedOptionsSearchContainerTreeAsync(int workspaceArtifactID, SearchContainerTreeFilter filter);

		/// <summary>
		/// Move saved search and search container to a new parent container.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactID">Saved search artifact ID or search container artifact ID to move.</param>
		/// <param name="destinationContainerID">Destination containder artifact ID.</param>
		/// <returns>Saved search move result.</returns>
		Task<SearchContainerMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID);

		/// <summary>
		/// Move saved search and search container to a new parent container.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactID">Saved search artifact ID or search container artifact ID to move.</param>
		/// <param name="destinationContainerID">Destination containder artifact ID.</param>
		/// <param name="cancel">Cancellation token.</param>
		/// <returns>Saved search move result.</returns>
		Task<SearchContainerMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID, System.Threading.CancellationToken cancel);

		/// <summary>
		/// Move saved search and search container to a new parent container.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactID">Saved search artifact ID or search container artifact ID to move.</param>
		/// <param name="destinationContainerID">Destination containder artifact ID.</param>
		/// <param name="progress">Section completion report.</param>
		/// <returns>Saved search move result.</returns>
		Task<SearchContainerMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID, IProgress<MoveProcessStateProgress> progress);

		/// <summary>
		/// Move saved search and search container to a new parent container.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="artifactID">Saved search artifact ID or search container artifact ID to move.</param>
		/// <param name="destinationContainerID">Destination containder artifact ID.</param>
		/// <param name="cancel">Cancellation token.</param>
		/// <param name="progress">Section completion report.</param>
		/// <returns>Saved search move result.</returns>
		Task<SearchContainerMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID, System.Threading.CancellationToken cancel, IProgress<MoveProcessStateProgress> progress);

		/// <summary>
		/// This method is to gather all relevant information which is needed for advanced saved search view and column selection.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity objects workspace ID.</param>
		/// <returns>The collection of meta data needed for advanced saved search view and column selection.</returns>
		Task<AdvancedSearchViewInfo> GetAdvancedSearchViewInfoAsync(int workspaceArtifactID);

		/// <summary>
		/// This method is to return the unique saved search owners.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity workspace artifact ID.</param>
		/// <returns>Gets all unique UserRefs that are Owners of existing Advanced Saved Searches.</returns>
		Task<List<UserRef>> GetAdvancedSearchViewUniqueOwnersAsync(int workspaceArtifactID);

		/// <summary>
		/// This method is to return the unique saved search created by users.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity workspace artifact ID.</param>
		/// <returns>Gets all unique UserRefs that have created existing Advanced Saved Searches.</returns>
		Task<List<UserRef>> GetAdvancedSearchViewUniqueCreatedByAsync(int workspaceArtifactID);

		/// <summary>
		/// This method is to return the unique saved search modified by users.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity workspace artifact ID.</param>
		/// <returns>Gets all unique UserRefs that have modified existing Advanced Saved Searches.</returns>
		Task<List<UserRef>> GetAdvancedSearchViewUniqueModifiedByAsync(int workspaceArtifactID);
	}
}
