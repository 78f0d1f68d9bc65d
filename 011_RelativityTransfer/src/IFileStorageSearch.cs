using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for searching file storage.
	/// </summary>
	public interface IFileStorageSearch
	{
		/// <summary>
		/// Gets the current set of connection properties for the file storage search.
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
		/// Asynchronously searches for file storage.
		/// </summary>
		/// <returns>The search results.</returns>
		Task<FileStorageSearchResults> SearchAsync();

		/// <summary>
		/// Asynchronously searches for file storage.
		/// </summary>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The search results.</returns>
		Task<FileStorageSearchResults> SearchAsync(CancellationToken token);

		/// <summary>
		/// Asynchronously searches for file storage.
		/// </summary>
		/// <param name="context">Defines the search context.</param>
		/// <returns>The search results.</returns>
		Task<FileStorageSearchResults> SearchAsync(FileStorageSearchContext context);

		/// <summary>
		/// Asynchronously searches for file storage.
		/// </summary>
		/// <param name="context">Defines the search context.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The search results.</returns>
		Task<FileStorageSearchResults> SearchAsync(FileStorageSearchContext context, CancellationToken token);
	}
}
