using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for enumerating and serializing paths to transfer.
	/// </summary>
	public interface IPathEnumerator
	{
		/// <summary>
		/// Asynchronously serializes the source files into small portions to transfer.
		/// </summary>
		/// <param name="batchDirectory">Defines the directory storing the hashes for the batches.</param>
		/// <param name="context">Defines the source paths and other components needed to crawl the tree.</param>
		/// <returns>A result containing diagnostic information.</returns>
		/// <remarks>This method defaults the cancellation token to <see cref="CancellationToken.None"/>.</remarks>
		Task<SerializedPathsResult> SerializeAsync(string batchDirectory, PathEnumeratorContext context);

		/// <summary>
		/// Asynchronously serializes the source files into small portions to transfer.
		/// </summary>
		/// <param name="batchDirectory">Defines the directory storing the hashes for the batches.</param>
		/// <param name="context">Defines the source paths and other components needed to crawl the tree.</param>
		/// <param name="token">Defines the cancellation token used to cancel the operation.</param>
		/// <returns>A result containing diagnostic information.</returns>
		Task<SerializedPathsResult> SerializeAsync(
			string batchDirectory,
			PathEnumeratorContext context,
			CancellationToken token);

		/// <summary>
		/// Enumerates the source directory for files to transfer.
		/// </summary>
		/// <param name="context">Defines the backend directory or files to search.</param>
		/// <returns>A result containing diagnostic information.</returns>
		/// <remarks>This method defaults the cancellation token to <see cref="CancellationToken.None"/>.</remarks>
		Task<EnumeratedPathsResult> EnumerateAsync(PathEnumeratorContext context);

		/// <summary>
		/// Enumerates the source directory for files to transfer.
		/// </summary>
		/// <param name="context">Defines the backend directory or files to search.</param>
		/// <param name="token">Defines the cancellation token used to cancel the operation.</param>
		/// <returns>A result containing diagnostic information.</returns>
		Task<EnumeratedPathsResult> EnumerateAsync(PathEnumeratorContext context, CancellationToken token);
	}
}
