/*
 * Declares asynchronous workspace lookups over the connection in ConnectionInfo: the current
 * workspace, one by id, or every workspace matching a condition, optionally with its resource
 * servers.
 */
namespace Relativity.Transfer
{
	using System.Collections.Generic;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Looks up workspaces on the platform.
	/// </summary>
	public interface IWorkspaceService
	{
		RelativityConnectionInfo ConnectionInfo { get; }

		Task<IEnumerable<Workspace>> GetAllWorkspacesAsync(string condition, bool includeResourceServers, CancellationToken token);

		Task<Workspace> GetWorkspaceAsync(CancellationToken token);

		Task<Workspace> GetWorkspaceAsync(int workspaceId, CancellationToken token);
	}
}
