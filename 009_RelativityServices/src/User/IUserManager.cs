namespace Relativity.Services.User
{
	using System;
	using System.Threading.Tasks;
	using Relativity.Kepler.Services;

	/// <summary>
	/// Service contract for user data within a workspace. The Retrieve methods below narrow the
	/// user set step by step: RetrieveAllAndDeletedAsync includes deleted users. RetrieveAllAsync
	/// leaves deleted users out. RetrieveAllActiveAsync keeps only users who are active and
	/// enabled. RetrieveCurrentAsync differs from the rest, since it returns the signed-in user
	/// rather than a collection.
	/// </summary>
	[WebService("User Manager")]
	[ServiceAudience(Audience.Internal)]
	public interface IUserManager : IDisposable
	{
		/// <summary>
		/// Retrieves the information about the user in the workspace with the given ID.
		/// </summary>
		/// <param name="workspaceId">The workspace to retrieve information for.</param>
		/// <returns>The currently logged in user</returns>
		Task<User> RetrieveCurrentAsync(int workspaceId);

		/// <summary>
		/// Retrieves the information about all users, active or deleted, in the specified workspace.
		/// </summary>
		/// <param name="workspaceId">The ID of the workspace to retrieve users from.</param>
		/// <returns>
		/// A <see cref="WorkspaceUserData"/> containing the workspace associations, total count, and the resulting user set.
		/// </returns>
		Task<WorkspaceUserData> RetrieveAllAndDeletedAsync(int workspaceId);

		/// <summary>
		/// Retrieves the information about the non-deleted users in the specified workspace.
		/// </summary>
		/// <param name="workspaceId">The ID of the workspace to retrieve users from.</param>
		/// <returns>
		/// A <see cref="WorkspaceUserData"/> containing the workspace associations, total count, and the resulting user set.
		/// </returns>
		Task<WorkspaceUserData> RetrieveAllAsync(int workspaceId);

		/// <summary>
		/// Retrieves the information about the active users in the specified workspace that are enabled.
		/// </summary>
		/// <param name="workspaceId">The ID of the workspace to retrieve users from.</param>
		/// <returns>
		/// A <see cref="WorkspaceUserData"/> containing the workspace associations, total count, and the resulting user set.
		/// </returns>
		Task<WorkspaceUserData> RetrieveAllActiveAsync(int workspaceId);
	}
}
