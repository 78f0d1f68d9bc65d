using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Relativity.Transfer.Dto;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for interacting with an Aspera node service.
	/// </summary>
	internal interface IAsperaNodeService
	{
		/// <summary>
		/// Gets the current set of connection properties for the Aspera node service.
		/// </summary>
		/// <value>The current set of connection properties.</value>
		HttpConnectionInfo ConnectionInfo { get; }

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
		/// The delete file asynchronous.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="token">The token.</param>
		/// <returns>The <see cref="Task{DeletePathResponseDto}"/>.</returns>
		Task<DeletePathResponseDto> DeleteFileAsync(string path, CancellationToken token);

		/// <summary>
		/// The delete file asynchronous.
		/// </summary>
		/// <param name="paths">The paths.</param>
		/// <param name="token">The token.</param>
		/// <returns>The <see cref="Task{DeletePathResponseDto}"/>.</returns>
		Task<DeletePathResponseDto> DeleteFileAsync(IEnumerable<string> paths, CancellationToken token);

		/// <summary>
		/// The delete file asynchronous.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="token">The token.</param>
		/// <returns>The <see cref="Task{DeletePathResponseDto}"/>.</returns>
		Task<DeletePathResponseDto> DeleteFileAsync(DeletePathRequestDto request, CancellationToken token);

		/// <summary>
		/// The directory exists asynchronous.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="token">The token.</param>
		/// <returns>The <see cref="Task{TResult}"/>, which returns true when the directory exists.</returns>
		Task<bool> DirectoryExistsAsync(string path, CancellationToken token);

		/// <summary>
		/// The file exists asynchronous.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="token">The token.</param>
		/// <returns>The <see cref="Task{TResult}"/>, which returns true when the file exists.</returns>
		Task<bool> FileExistsAsync(string path, CancellationToken token);

		/// <summary>
		/// Returns file information for a directory path on the node service.
		/// </summary>
		Task<FileInfoDto> GetDirectoryInfoAsync(string path, CancellationToken token);

		/// <summary>
		/// Returns file information for a file path on the node service.
		/// </summary>
		Task<FileInfoDto> GetFileInfoAsync(string path, CancellationToken token);

		/// <summary>
		/// Gets the file exists asynchronous.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="fileName">The file Name of the file to check if it exists within the directory provided by <paramref name="path" />.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>The <see cref="Task{BrowseDirectoryResponseDto}"/>.</returns>
		Task<BrowseDirectoryResponseDto> GetFileExistsAsync(string path, string fileName, CancellationToken token);

		/// <summary>
		/// The get browse directory information asynchronous.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="token">The token.</param>
		/// <returns>The <see cref="Task{BrowseDirectoryResponseDto}" />.</returns>
		/// <exception cref="TransferException">Thrown when Relativity or Node Service returns with an error.</exception>
		Task<BrowseDirectoryResponseDto> GetBrowseDirectoryInfoAsync(
			BrowseDirectoryRequestDto request,
			CancellationToken token);

		/// <summary>
		/// The get browse directory information asynchronous.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="token">The token.</param>
		/// <param name="checkError">Indicates if validates response result for errors.</param>
		/// <returns>The <see cref="Task{BrowseDirectoryResponseDto}" />.</returns>
		/// <exception cref="TransferException">Thrown when Relativity or Node Service returns with an error.</exception>
		Task<BrowseDirectoryResponseDto> GetBrowseDirectoryInfoAsync(BrowseDirectoryRequestDto request, CancellationToken token, bool checkError);

		/// <summary>
		/// The get files information asynchronous.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="token">The token.</param>
		/// <returns>The <see cref="Task{FilesInfoResponseDto}"/>.</returns>
		Task<FilesInfoResponseDto> GetFilesInfoAsync(FilesInfoRequestDto request, CancellationToken token);

		/// <summary>
		/// The get directory exists asynchronous.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="token">The token.</param>
		/// <returns>The <see cref="Task{BrowseDirectoryResponseDto}"/>.</returns>
		Task<BrowseDirectoryResponseDto> GetDirectoryExistsAsync(string path, CancellationToken token);

		/// <summary>
		/// The get available space asynchronous.
		/// </summary>
		/// <param name="paths">The paths.</param>
		/// <param name="token">The token.</param>
		/// <returns>The <see cref="Task{AvailableSpaceResponseDto}"/>.</returns>
		Task<AvailableSpaceResponseDto> GetAvailableSpaceAsync(IEnumerable<string> paths, CancellationToken token);

		/// <summary>
		/// Gets system information from the node service; only the cancellation token is passed in.
		/// </summary>
		Task<SystemInfoResponseDto> GetSystemInfoAsync(CancellationToken token);

		/// <summary>
		/// The is empty.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>The <see cref="Task{TResult}"/>, which returns true when <paramref name="path"/> is empty.</returns>
		Task<bool> IsEmpty(string path, CancellationToken token);
	}
}
