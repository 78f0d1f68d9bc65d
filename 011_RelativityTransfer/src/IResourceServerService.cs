using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines a service for retrieving file storage (shares) information.
	/// </summary>
	public interface IResourceServerService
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
		/// Asynchronously gets the file storage information for all file shares within Relativity.
		/// </summary>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The list of file shares defined within Relativity.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK.")]
		Task<IEnumerable<FileShareResourceServer>> GetFileShareResourceServersAsync(CancellationToken token);

		/// <summary>
		/// Asynchronously gets the file storage information for the resource servers within Relativity.
		/// </summary>
		/// <param name="resourceServers">The collection of resource servers to get file share information for.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The list of FileShareResourceServers.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK.")]
		Task<IEnumerable<FileShareResourceServer>> GetFileShareResourceServersAsync(
			IEnumerable<ResourceServer> resourceServers,
			CancellationToken token);

		/// <summary>
		/// Asynchronously searches for file storage information for all resource servers within Relativity given the
		/// Resource Server Condition.
		/// </summary>
		/// <param name="condition">Defines the file storage search condition.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>Gets a list of artifact ids for resource servers.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK.")]
		Task<IEnumerable<FileShareResourceServer>> GetFileShareResourceServersAsync(
			string condition,
			CancellationToken token);

		/// <summary>
		/// Asynchronously gets the list of resource servers within Relativity.
		/// </summary>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>Gets a list of artifact ids for resource servers.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK.")]
		Task<IEnumerable<ResourceServer>> GetResourceServersAsync( CancellationToken token);

		/// <summary>
		/// Asynchronously gets the available resource servers within the attached instance of Relativity.
		/// </summary>
		/// <param name="condition">Defines the file storage search condition.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>Gets a list of artifact ids for resource servers.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK.")]
		Task<IEnumerable<ResourceServer>> GetResourceServersAsync(string condition, CancellationToken token);

		/// <summary>
		/// Asynchronously gets the SQL resource servers within the attached instance of Relativity.
		/// </summary>
		/// <param name="condition">Defines the filter condition to limit what is returned.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>Gets a list of SQL resource servers.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK.")]
		Task<IEnumerable<SqlResourceServer>> GetSqlResourceServersAsync(string condition, CancellationToken token);
	}
}
