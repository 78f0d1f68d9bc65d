using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines a service for interacting with Relativity Resource Pools.
	/// </summary>
	public interface IResourcePoolService
	{
		/// <summary>
		/// Gets the current set of connection properties for the resource pool service.
		/// </summary>
		/// <value>The current set of connection properties.</value>
		RelativityConnectionInfo ConnectionInfo { get; }

		/// <summary>
		/// Gets or sets the maximum number of retry attempts to facilitate in communications.
		/// </summary>
		/// <value>The maximum number of retry.</value>
		int MaxRetryAttempts { get; set; }

		/// <summary>
		/// Gets or sets the timeout in seconds to facilitate in communications.
		/// </summary>
		/// <value>The timeout in seconds.</value>
		double TimeoutSeconds { get; set; }

		/// <summary>
		/// Asynchronously gets a resource pool by its name.
		/// </summary>
		/// <param name="name">The name of the resource pool to retrieve.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>A resource pool with the name defined in <paramref name="name"/>.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK.")]
		Task<ResourcePool> GetResourcePoolAsync(string name, CancellationToken token);

		/// <summary>
		/// Asynchronously gets the available resource pools within the attached instance of Relativity.
		/// </summary>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The list of resource pool defined within Relativity.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK.")]
		Task<IEnumerable<ResourcePool>> GetResourcePoolsAsync(CancellationToken token);

		/// <summary>
		/// Asynchronously gets the available resource pools within the attached instance of Relativity.
		/// </summary>
		/// <param name="condition">Defines the filter condition to limit what is returned.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The list of resource pool defined within Relativity.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK.")]
		Task<IEnumerable<ResourcePool>> GetResourcePoolsAsync(string condition, CancellationToken token);

		/// <summary>
		/// Asynchronously gets the resources servers that are members of the <paramref name="pool"/>.
		/// </summary>
		/// <param name="pool">The Relativity resource pool to query members for.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>Gets a list of primary key ids for resource servers.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK.")]
		Task<IEnumerable<ResourceServer>> GetResourceServersAsync(ResourcePool pool, CancellationToken token);

		/// <summary>
		/// Asynchronously gets the resources servers that are members of the <paramref name="pool"/>.
		/// </summary>
		/// <param name="pool">The Relativity resource pool to query members for.</param>
		/// <param name="condition">Defines the file storage search condition.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>Gets a list of primary key ids for resource servers.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK.")]
		Task<IEnumerable<ResourceServer>> GetResourceServersAsync(ResourcePool pool, string condition, CancellationToken token);
	}
}
