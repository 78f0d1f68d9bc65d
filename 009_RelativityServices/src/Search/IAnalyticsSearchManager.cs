using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Relativity.Kepler.Services;
using Relativity.Services.Field;
using Relativity.Services.SearchIndex;
using Relativity.Services.User;

namespace Relativity.Services.Search
{
	/// <summary>
	/// Provides methods for performing CRUD operations on the Relativity.Core.Search Service.
	/// </summary>
	[WebService("Analytics Search Manager")]
	[ServiceAudience(Audience.Private)]
	public interface IAnalyticsSearchManager : IDisposable
	{
		/// <summary>
		/// Used to create a single instance of the Relativity.Core.Search type.
		/// Assuming the new instances is created correctly, the return is the value of the new instance's ArtifactID field.
		/// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
        /// <param name="searchDTO">The new instance of the Relativity.Core.Search DTO to be created.</param>
		Task<int> CreateSingleAsync(int workspaceArtifactID, AnalyticsSearch searchDTO);

        /// <summary>
        /// Retrieves data for a single instance of the Relativity.Core.Search type.
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
		/// <param name="searchArtifactID">The ArtifactID of the Relativity.Core.Search DTO to retrieve.</param>
        Task<AnalyticsSearch> ReadSingleAsync(int workspaceArtifactID, int searchArtifactID);

        /// <summary>
        /// Updates a single instance of a Relativity.Core.Search type in the database.
        /// The user account making this request must be the system admin. 
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the sqorkspace containing the search</param>
		/// <param name="searchDTO">The Relativity.Core.Search DTO that contains the values used to perform the update and any key field used to specify which instance to update.</param>
        Task UpdateSingleAsync(int workspaceArtifactID, AnalyticsSearch searchDTO);

        /// <summary>
        /// Move an existing, saved search.
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
		/// <param name="artifactID">The ArtifactID of the Relativity.Core.Search DTO to move.</param>
		/// <param name="destinationContainerID">ArtifactID of the destination container for the search.</param>
        /// <returns>Returns an instance of the result class that will contain any results or errors related to the DTO that was moved.</returns>
        Task<SavedSearchMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID);

        /// <summary>
        /// Move an existing saved search.
        /// </summary>
		/// <param name="workspaceArtifactID">Artifact ID of the workspace containing the search</param>
		/// <param name="artifactID">The ArtifactID of the Relativity.Core.Search DTO to move.</param>
		/// <param name="destinationContainerID">Artifact ID of the destination container for the object.</param>
		/// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
        /// <returns>Returns an instance of the result class that will contain any results or errors related to the DTO that was moved.</returns>
        Task<SavedSearchMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID, CancellationToken cancel);

        /// <summary>
        /// Move an existing saved search.
        /// </summary>
		/// <param name="workspaceArtifactID">Artifact ID of the workspace containing the search</param>
		/// <param name="artifactID">The ArtifactID of the Relativity.Core.Search DTO to move.</param>
		/// <param name="destinationContainerID">Artifact ID of the destination container for the object.</param>
		/// <param name="progress">An IProgress object for updating the UI.</param>
        /// <returns>Returns an instance of the result class that will contain any results or errors related to the DTO that was moved.</returns>
        Task<SavedSearchMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID, IProgress<MoveProcessStateProgress> progress);

        /// <summary>
        /// Move an existing saved search.
        /// </summary>
		/// <param name="workspaceArtifactID">Artifact ID of the workspace containing the search</param>
		/// <param name="artifactID">The ArtifactID of the Relativity.Core.Search DTO to move.</param>
		/// <param name="destinationContainerID">Artifact ID of the destination container for the object.</param>
		/// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
		/// <param name="progress">An IProgress object for updating the UI.</param>
        /// <returns>Returns an instance of the result class that will contain any results or errors related to the DTO that was moved.</returns>
        Task<SavedSearchMoveResultSet> MoveAsync(int workspaceArtifactID, int artifactID, int destinationContainerID, CancellationToken cancel, IProgress<MoveProcessStateProgress> progress);

        /// <summary>
        /// Deletes a single instance of the Relativity.Core.Search DTO from the database. The user account making this request must be the system admin. 
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
		/// <param name="searchArtifactID">The Artifact ID of the Relativity.Core.Search DTO to delete.</param>
        Task DeleteSingleAsync(int workspaceArtifactID, int searchArtifactID);

        /// <summary>
        /// Creates a copy of the instance of the Relativity.Core.Search DTO based on the ArtifactID specified and returns a SavedSearchRef with the new ArtifactID.
        /// Any corresponding events for the type of new instance created are launched before the return.
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
		/// <param name="searchArtifactID">The Artifact ID of the Relativity.Core.Search DTO to copy.</param>
        /// <returns>Returns an instance of the SavedSearchRef containing the ArtifactID of the newly copied instance.</returns>
        Task<SavedSearchRef> CopySingleAsync(int workspaceArtifactID, int searchArtifactID);

        /// <summary>
        /// Retrieves Relativity.Core.Search objects as specified in the Query.
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
		/// <param name="query">The Query that is to be used for locating the Relativity.Core.Search.</param>
        /// <returns>Returns a queryResultSet containing the Relativity.Core.Search objects as specified in the Query.</returns>
        Task<AnalyticsSearchQueryResultSet> QueryAsync(int workspaceArtifactID, Services.Query query);

        /// <summary>
        /// Retrieves Relativity.Core.Search objects as specified in the Query.
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
		/// <param name="query">The Query that is to be used for locating the Relativity.Core.Search.</param>
		/// <param name="length">The number of results that the query will return in each batch as its result set.</param>
        /// <returns>Returns a queryResultSet containing the Relativity.Core.Search objects as specified in the Query.</returns>
        Task<AnalyticsSearchQueryResultSet> QueryAsync(int workspaceArtifactID, Services.Query query, int length);

        /// <summary>
        /// Retrieves a subset of all Relativity.Core.Search objects based upon the query.
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
		/// <param name="queryToken">The query identifier.</param>
		/// <param name="start">The 1-based offset from which results are to be returned.</param>
		/// <param name="length">The number of results to be returned.</param>
        /// <returns>Returns a subset of all Relativity.Core.Search objects as specified in the query.</returns>
        Task<AnalyticsSearchQueryResultSet> QuerySubsetAsync(int workspaceArtifactID, string queryToken, int start, int length);

        /// <summary>
        /// Retrieves a list of the possible saved search owners for a Relativity.Core.Search DTO.
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
        /// <returns>Returns a list of UserRef, each item corresponding to an owner.</returns>
        Task<List<UserRef>> GetSearchOwnersAsync(int workspaceArtifactID);

        /// <summary>
        /// Retrieves a list of the possible saved search fields for a Relativity.Core.Search DTO.
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
        /// <returns>Returns a list of FieldRef, each item corresponding to a field.</returns>
        Task<List<FieldRef>> GetSearchIncludesAsync(int workspaceArtifactID);

        /// <summary>
        /// Retrieves a list of the possible saved search indexes for a Relativity.Core.Search DTO.
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
        /// <returns>Returns a list of SearchIndexRef, each item corresponding to an index.</returns>
        Task<List<SearchIndexRef>> GetSearchIndexesAsync(int workspaceArtifactID);

        /// <summary>
        /// Retrieves a list of the possible saved search fields for a Relativity.Core.Search DTO based on the selected artifact type.
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
        /// <param name="artifactTypeID">ArtifactTypeID selected for the Search</param>
        /// <returns>Returns a list of FieldRef, each item corresponding to a field.</returns>
        Task<SearchResultViewFields> GetFieldsForSearchResultViewAsync(int workspaceArtifactID, int artifactTypeID);

        /// <summary>
        /// Retrieves a list of the possible saved search fields for a Relativity.Core.Search DTO based on the selected artifact type and saved search.
        /// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
		/// <param name="artifactTypeID">ArtifactTypeID selected for the Search</param>
        /// <param name="searchArtifactID">ArtifactID of the Saved Search selected.</param>
        /// <returns>Returns a list of FieldRef, each item corresponding to a field.</returns>
        Task<SearchResultViewFields> GetFieldsForSearchResultViewAsync(int workspaceArtifactID, int artifactTypeID, int searchArtifactID);

        /// <summary>
        /// Retrieves a list of the possible fields to use the given object field in a criteria collection.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the workspace.</param>
        /// <param name="field">FieldRef, reference to the object which the other fields can point too.</param>
        /// <param name="artifactTypeID">ArtifactTypeID selected for the Search</param>
        /// <returns>Returns a list of FieldRef, each item corresponding to a field.</returns>
        Task<List<FieldRef>> GetFieldsForObjectCriteriaCollectionAsync(int workspaceArtifactID, FieldRef field, int artifactTypeID);
		
		/// <summary>
		/// Retrieves a list of the possible saved search criteria fields for a Relativity.Core.Search DTO based on the selected artifact type.
		/// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
		/// <param name="artifactTypeID">ArtifactTypeID selected for the Search</param>
		/// <returns>Returns a list of FieldRef, each item corresponding to a field.</returns>
		Task<List<FieldRef>> GetFieldsForCriteriaConditionAsync(int workspaceArtifactID, int artifactTypeID);

		/// <summary>
		/// Retrieves a Relativity.Core.Search object link URL to be emailed.
		/// </summary>
		/// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
		/// <param name="searchArtifactID">ArtifactID of the saved search object needs to be emailed.</param>
		/// <returns>Returns the web link of the saved search.</returns>
		Task<string> GetEmailToLinkUrlAsync(int workspaceArtifactID, int searchArtifactID);

	    /// <summary>
	    /// Retrieve a list of referenced saved searches.
	    /// </summary>
	    /// <param name="workspaceArtifactID">Artifact ID of the workspace containing the search.</param>
	    /// <param name="searchArtifactID">Artifact ID of the saved search object.</param>
	    Task<List<int>> GetReferencedSavedSearchesAsync(int workspaceArtifactID, int searchArtifactID);

        /// <summary>
        /// Retrieves the Access Status of the given Search for the current user.
        /// They will have access if they own the search with the given artifactID OR if 
        /// they own the search with the given artifactID.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the workspace containing the search</param>
        /// <param name="artifactID">ArtifactID of the Relativity.Core.Search DTO to retrieve the access status for.</param>
        /// <param name="ancestorArtifactIDs">List of artifact IDs of search folders ancestor of the Search.</param>
        /// <returns>SearchAccessResult object with the data about the access for the Search.</returns>
        Task<SearchAccessStatus> GetAccessStatusAsync(int workspaceArtifactID, int artifactID, List<int> ancestorArtifactIDs);
	}
}
