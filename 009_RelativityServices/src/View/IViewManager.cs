namespace Relativity.Services.View
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using Relativity.Kepler.Services;
	using Relativity.Services.User;

	/// <summary>
	/// Provides CRUD functionality for view.
	/// </summary>
	[WebService("View Manager")]
	[ServiceAudience(Audience.Internal)]
	public interface IViewManager : IDisposable
	{
		/// <summary>
		/// Read view.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="viewArtifactID">View artifact ID.</param>
		/// <returns>The retrieved view.</returns>
		Task<View> ReadSingleAsync(int workspaceArtifactID, int viewArtifactID);

		/// <summary>
		/// Create view.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="viewDTO">View DTO to be posted.</param>
		/// <returns>The saved view artifact ID.</returns>
		Task<int> CreateSingleAsync(int workspaceArtifactID, View viewDTO);

		/// <summary>
		/// Update view.
		/// </summary>
		/// <param name="workspaceArtifactID">Workspace artifact ID.</param>
		/// <param name="viewDTO">The view DTO to be posted.</param>
		/// <returns>The Task response that has no return value.</returns>
		Task UpdateSingleAsync(int workspaceArtifactID, View viewDTO);

		/// <summary>
		/// This method is to return the unique view owners.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity workspace artifact ID.</param>
		/// <returns>The collection of unique list of view owner which can be used to populate the dropdown in UI.</returns>
		Task<List<UserRef>> GetViewOwnersAsync(int workspaceArtifactID);

		/// <summary>
		/// Get the object types that are valid for views.
		/// </summary>
		/// <param name="workspaceArtifactID">Relativity workspace artifact ID.</param>
		/// <returns>
		/// A collection of valid view object types in the specified workspace.
		/// </returns>
		Task<List<ObjectTypeRef>> GetObjectTypesAsync(int workspaceArtifactID);

		/// <summary>
		/// Gets the actions the user can execute on views.
		/// </summary>
		/// <param name="workspaceArtifactID">Identifies the current Relativity workspace.</param>
		/// <param name="artifactID">View artifact ID, or -1 to check add view permissions.</param>
		/// <returns>REST response with a ViewAccessStatus DTO.</returns>
		Task<ViewAccessStatus> GetAccessStatusAsync(int workspaceArtifactID, int artifactID);

		/// <summary>
		/// Determine whether a ViewDto is locked based on user settings, global setting and CA Group when viewDTO Owner = 0.<br />
		/// Preconditions: AccessStatus is not None.
		/// </summary>
		/// <param name="workspaceArtifactID">The integer identifier of the workspace.</param>
		/// <param name="viewDTO">The ViewDTO.</param>
		/// <returns>Returns True if View is locked; otherwise, False.</returns>
		Task<bool> GetIsViewLockedAsync(int workspaceArtifactID, View viewDTO);
	}
}
