using System;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines a service for interacting with the instance details endpoint.
	/// </summary>
	public interface IInstanceDetailsService
	{
		/// <summary>
		/// Gets the version of the Relativity instance asynchronously.
		/// </summary>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The version of the instance.</returns>
		Task<Version> GetRelativityVersionAsync(CancellationToken token);
	}
}
