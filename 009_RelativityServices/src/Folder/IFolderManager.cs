using System.Threading.Tasks;
using Relativity.Kepler.Services;
using Relativity.Services.DataContracts.DTOs.Folder;

namespace Relativity.Services.Folder
{
	/// <summary>
	/// Interface to Folder Manager
	/// </summary>
	[WebService("Folder Manager")]
	[ServiceAudience(Audience.Public)]
	public interface IFolderManager : System.IDisposable
	{
		/// <summary>
		/// Creates a folder and returns its artifact id.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="model">The folder to create.</param>
		/// <returns>Returns a new folder artifact id.</returns>
		Task<int> CreateSingleAsync(int workspaceArtifactID, Folder model);

		/// <summary>
		/// Updates the provided folder.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="model">The folder to edit.</param>
		Task UpdateSingleAsync(int workspaceArtifactID, Folder model);

		/// <summary>
		/// Queries folder by given criteria.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <returns>A set of Folders identified by the query.</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: ParentArtifactID
		/// , ArtifactID
		/// , NestedSet.LeftValue
		/// , Name
		/// , DirectChildCount
		/// , Type. Fields that can only be used in the fields parameter of QueryRequest: none. Fields that can only be used in the condition parameter of QueryRequest: none.</remarks>
		Task<FolderResultSet> QueryAsync(int workspaceArtifactID, Relativity.Services.Query query);

		/// <summary>
		/// Queries folder by given criteria.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="length">Length of data to return</param>
		/// <returns>A set of Folders identified by the query.</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: ParentArtifactID
		/// , ArtifactID
		/// , NestedSet.LeftValue
		/// , Name
		/// , DirectChildCount
		/// , Type. Fields that can only be used in the fields parameter of QueryRequest: none. Fields that can only be used in the condition parameter of QueryRequest: none.</remarks>
		Task<FolderResultSet> QueryAsync(int workspaceArtifactID, Relativity.Services.Query query, int length);

		/// <summary>
		/// Retrieves subset of Folders.
		/// </summary>
		/// <param name="queryToken">Unique identifier to retrieve objects</param>
		/// <param name="start">Index of first record in sorted result set to retrieve from.</param>
		/// <param name="length">Count of records to retrieve from arbitrary point in result set.</param>
		/// <returns>Requested Folder Results</returns>
		Task<FolderResultSet> QuerySubsetAsync(string queryToken, int start, int length);

		/// <summary>
		/// Gets the Workspace's Root Folder.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <returns>Root Folder</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: none. Fields that can only be used in the fields parameter of QueryRequest: none. Fields that can only be used in the condition parameter of QueryRequest: none.</remarks>
		Task<Folder> GetWorkspaceRootAsync(int workspaceArtifactID);

		/// <summary>
		/// Gets the child Folders for provided parent.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="parentId">The parent ID.</param>
		/// <returns>Returns any child Folders.</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: none. Fields that can only be used in the fields parameter of QueryRequest: none. Fields that can only be used in the condition parameter of QueryRequest: none.</remarks>
		Task<System.Collections.Generic.List<Folder>> GetChildrenAsync(int workspaceArtifactID, int parentId);

		/// <summary>
		/// Provides a list of folders with full paths given folder artifact ids.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="artifactIDs">An enumerable list of folder artifacts ids.</param>
		/// <returns>A list of folders with full paths.</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: none. Fields that can only be used in the fields parameter of QueryRequest: none. Fields that can only be used in the condition parameter of QueryRequest: none.</remarks>
		Task<System.Collections.Generic.List<FolderPath>> GetFullPathListAsync(int workspaceArtifactID, System.Collections.Generic.List<int> artifactIDs);

		/// <summary>
		/// Provides a tree of folders with the current node being expanded (lazy loading).
		/// </summary>
		/// <param name="workspaceArtifactId">The workspace id.</param>
		/// <param name="expandedNodes">List of folders(among loaded nodes) which are expanded by user.</param>
		/// <returns>The tree structure of Folders.</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: none. Fields that can only be used in the fields parameter of QueryRequest: none. Fields that can only be used in the condition parameter of QueryRequest: none.</remarks>
		Task<System.Collections.Generic.List<Folder>> GetFolderTreeAsync(int workspaceArtifactId, System.Collections.Generic.List<int> expandedNodes);

		/// <summary>
		/// Provides a tree of folders with the current node being expanded (lazy loading).
		/// </summary>
		/// <param name="workspaceArtifactId">The workspace id.</param>
		/// <param name="expandedNodes">List of folders(among loaded nodes) which are expanded by user.</param>
		/// <param name="selectedFolderId">Artifact id of selected folder.</param>
		/// <returns>The tree structure of Folders.</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: none. Fields that can only be used in the fields parameter of QueryRequest: none. Fields that can only be used in the condition parameter of QueryRequest: none.</remarks>
		Task<System.Collections.Generic.List<Folder>> GetFolderTreeAsync(int workspaceArtifactId, System.Collections.Generic.List<int> expandedNodes, int selectedFolderId);

		/// <summary>
		/// Delete all folders with no dependencies.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <returns>The result set of deletion results.</returns>
		Task<FolderResultSet> DeleteUnusedFoldersAsync(int workspaceArtifactID);

		/// <summary>
		/// Delete all folders with no dependencies.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="progress">Report progress.</param>
		/// <returns>The result set of deletion results.</returns>
		Task<FolderResultSet> DeleteUnusedFoldersAsync(int workspaceArtifactID, System.IProgress<Relativity.Services.ProcessStateProgress> progress);

		/// <summary>
		/// Provides a tree of folders with ancestors given folder artifact ids.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="artifactIDs">An enumerable list of folder artifacts ids.</param>
		/// <returns>The tree structure of folders with ancestors.</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: none. Fields that can only be used in the fields parameter of QueryRequest: none. Fields that can only be used in the condition parameter of QueryRequest: none.</remarks>
		Task<System.Collections.Generic.List<Folder>> GetFolderTreeWithAncestorsAsync(int workspaceArtifactID, System.Collections.Generic.List<int> artifactIDs);

		/// <summary>
		/// Gets the lock and deletion statuses for a folder.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="artifactID">The folder artifact ID.</param>
		/// <returns>Lock and deletion statuses.</returns>
		Task<FolderStatus> GetAccessStatusAsync(int workspaceArtifactID, int artifactID);

		/// <summary>
		/// Moves the folder to a new destination folder.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="artifactID">The folder's artifact ID.</param>
		/// <param name="destinationFolderID">The destination folder's artifact ID.</param>
		/// <returns>A BatchProcessResult, containing the successful processes succeeded.</returns>
		Task<FolderMoveResultSet> MoveFolderAsync(int workspaceArtifactID, int artifactID, int destinationFolderID);

		/// <summary>
		/// Moves the folder to a new destination folder.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="artifactID">The folder's artifact ID.</param>
		/// <param name="destinationFolderID">The destination folder's artifact ID.</param>
		/// <param name="cancel">The cancellation token.</param>
		/// <returns>A BatchProcessResult, containing the successful processes succeeded.</returns>
		Task<FolderMoveResultSet> MoveFolderAsync(int workspaceArtifactID, int artifactID, int destinationFolderID, System.Threading.CancellationToken cancel);

		/// <summary>
		/// Moves the folder to a new destination folder.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="artifactID">The folder's artifact ID.</param>
		/// <param name="destinationFolderID">The destination folder's artifact ID.</param>
		/// <param name="progress">The progress.</param>
		/// <returns>A BatchProcessResult, containing the successful processes succeeded.</returns>
		Task<FolderMoveResultSet> MoveFolderAsync(int workspaceArtifactID, int artifactID, int destinationFolderID, System.IProgress<Relativity.Services.MoveProcessStateProgress> progress);

		/// <summary>
		/// Moves the folder to a new destination folder.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace's artifact ID.</param>
		/// <param name="artifactID">The folder's artifact ID.</param>
		/// <param name="destinationFolderID">The destination folder's artifact ID.</param>
		/// <param name="cancel">The cancellation token.</param>
		/// <param name="progress">The progress.</param>
		/// <returns>A BatchProcessResult, containing the successful processes succeeded.</returns>
		Task<FolderMoveResultSet> MoveFolderAsync(int workspaceArtifactID, int artifactID, int destinationFolderID, System.Threading.CancellationToken cancel, System.IProgress<Relativity.Services.MoveProcessStateProgress> progress);
	}
}
