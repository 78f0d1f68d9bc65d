/*
 * Talks to an Aspera node's REST API over HTTP POST. Every call serializes a request object to
 * JSON and hands it to a new RestClient built from the connection info, timeout and retry count.
 * The existence, info and emptiness checks are thin wrappers over the /files/info and
 * /files/browse calls. Some of them turn an error reported by the node into a TransferException,
 * while others return the error or map it to false.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Net;
	using System.Threading;
	using System.Threading.Tasks;

	using Relativity.Transfer.Dto;
	using Relativity.Transfer.Resources;

	/// <summary>
	/// A client of an Aspera node's REST API (browse, delete, file info, available space and system info), posting JSON with retries.
	/// </summary>
	internal class AsperaNodeService : IAsperaNodeService
	{
		/// <summary>
		/// Path types from the node are compared with these names ignoring case.
		/// </summary>
		private const string FileType = "file";
		private const string DirectoryType = "directory";
		private readonly ITransferLog log;

		/// <summary>
		/// The retry count and timeout are not validated here and stay settable. Each request reads
		/// their current values.
		/// </summary>
		public AsperaNodeService(HttpConnectionInfo connectionInfo, ITransferLog log, int maxRetryAttempts, double timeoutSeconds)
		{
			this.ConnectionInfo = connectionInfo ?? throw new ArgumentNullException(nameof(connectionInfo));
			this.log = log ?? throw new ArgumentNullException(nameof(log));
			this.MaxRetryAttempts = maxRetryAttempts;
			this.TimeoutSeconds = timeoutSeconds;
		}

		public HttpConnectionInfo ConnectionInfo { get; }

		public int MaxRetryAttempts { get; set; }

		public double TimeoutSeconds { get; set; }

		/// <summary>
		/// A single path goes through the list overload as a one-element array.
		/// </summary>
		public Task<DeletePathResponseDto> DeleteFileAsync(string path, CancellationToken token) =>
			this.DeleteFileAsync(new[] { path }, token);

		/// <summary>
		/// The paths are copied into a list, so the sequence is enumerated once, when the call is
		/// made.
		/// </summary>
		public Task<DeletePathResponseDto> DeleteFileAsync(IEnumerable<string> paths, CancellationToken token) =>
			this.DeleteFileAsync(new DeletePathRequestDto { Paths = paths.Select(x => new PathDto { Path = x }).ToList() }, token);

		public Task<DeletePathResponseDto> DeleteFileAsync(DeletePathRequestDto request, CancellationToken token) =>
			this.PostAsync<DeletePathResponseDto>("/files/delete", request, CoreStrings.NodeDeleteFileHttpPostExceptionMessage, token);

		/// <summary>
		/// Gives false rather than an exception when the node returns no entry, an entry with an
		/// error, or an entry that is not a directory.
		/// </summary>
		public async Task<bool> DirectoryExistsAsync(string path, CancellationToken token)
		{
			FileInfoDto info = await this.GetInfoAsync(path, token).ConfigureAwait(false);
			return info != null && info.Error == null && string.Equals(info.PathType, DirectoryType, StringComparison.OrdinalIgnoreCase);
		}

		public async Task<bool> FileExistsAsync(string path, CancellationToken token)
		{
			FileInfoDto info = await this.GetInfoAsync(path, token).ConfigureAwait(false);
			return info != null && info.Error == null && string.Equals(info.PathType, FileType, StringComparison.OrdinalIgnoreCase);
		}

		public Task<FileInfoDto> GetDirectoryInfoAsync(string path, CancellationToken token) => this.GetInfoAsync(path, token);

		/// <summary>
		/// The file's information; throws <see cref="TransferException"/> when the path is missing or is not a file.
		/// </summary>
		public async Task<FileInfoDto> GetFileInfoAsync(string path, CancellationToken token)
		{
			// A missing entry and a reported error share the not-found message. The node's reason
			// is appended only when an error is present.
			FileInfoDto info = await this.GetInfoAsync(path, token).ConfigureAwait(false);
			if (info == null || info.Error != null)
			{
				throw new TransferException(
					CreateMessage(string.Format(CultureInfo.CurrentCulture, CoreStrings.AsperaNodeServiceFileNotFoundExceptionMessage, path), info?.Error));
			}

			if (!string.Equals(info.PathType, FileType, StringComparison.OrdinalIgnoreCase))
			{
				throw new TransferException(string.Format(CultureInfo.CurrentCulture, CoreStrings.AsperaNodeServicePathIsNotAFileExceptionMessage, path));
			}

			return info;
		}

		/// <summary>
		/// Browses the folder filtered to one file name. Because checkError is false, an error
		/// reported by the node is returned to the caller instead of being thrown.
		/// </summary>
		public Task<BrowseDirectoryResponseDto> GetFileExistsAsync(string path, string fileName, CancellationToken token) =>
			this.GetBrowseDirectoryInfoAsync(
				new BrowseDirectoryRequestDto { Path = path, Filters = new BrowseFilterDto { FileNameFilters = new List<string> { fileName } } },
				token,
				false);

		public Task<BrowseDirectoryResponseDto> GetBrowseDirectoryInfoAsync(BrowseDirectoryRequestDto request, CancellationToken token) =>
			this.GetBrowseDirectoryInfoAsync(request, token, true);

		public async Task<BrowseDirectoryResponseDto> GetBrowseDirectoryInfoAsync(BrowseDirectoryRequestDto request, CancellationToken token, bool checkError)
		{
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			this.log.LogDebug(CoreStrings.AsperaNodeBrowseFilesActionMessage, request.Path, this.ConnectionInfo.Host);
			BrowseDirectoryResponseDto response = await this.PostAsync<BrowseDirectoryResponseDto>(
				"/files/browse",
				request,
				CoreStrings.NodeFileInfoHttpPostExceptionMessage,
				token).ConfigureAwait(false);
			// A null response passes through unchanged. Only a response carrying an error throws,
			// and only when checkError is set.
			if (checkError && response?.Error != null)
			{
				throw new TransferException(CreateMessage(CoreStrings.AsperaNodeExceptionMessage, response.Error));
			}

			return response;
		}

		public Task<FilesInfoResponseDto> GetFilesInfoAsync(FilesInfoRequestDto request, CancellationToken token)
		{
			this.log.LogDebug(
				CoreStrings.AsperaNodeServiceFilesInfoActionMessage,
				string.Join(", ", request.Paths.Select(x => x.Path)),
				this.ConnectionInfo.Host);
			return this.PostAsync<FilesInfoResponseDto>("/files/info", request, CoreStrings.NodeFilesInfoHttpPostExceptionMessage, token);
		}

		/// <summary>
		/// Count 1 keeps the listing to one entry, and errors are returned rather than thrown.
		/// </summary>
		public Task<BrowseDirectoryResponseDto> GetDirectoryExistsAsync(string path, CancellationToken token) =>
			this.GetBrowseDirectoryInfoAsync(new BrowseDirectoryRequestDto { Path = path, Count = 1 }, token, false);

		public Task<AvailableSpaceResponseDto> GetAvailableSpaceAsync(IEnumerable<string> paths, CancellationToken token) =>
			this.PostAsync<AvailableSpaceResponseDto>(
				"/space",
				new PathsDto { Paths = paths.Select(x => new PathDto { Path = x }).ToList() },
				CoreStrings.NodeAvailableSpaceHttpPostExceptionMessage,
				token);

		/// <summary>
		/// The request body is an empty anonymous object.
		/// </summary>
		public Task<SystemInfoResponseDto> GetSystemInfoAsync(CancellationToken token) =>
			this.PostAsync<SystemInfoResponseDto>("/info", new { }, CoreStrings.NodeSystemInfoHttpPostExceptionMessage, token);

		/// <summary>
		/// Uses the throwing overload, so a node error raises a TransferException. The folder
		/// counts as empty only when TotalCount is 0.
		/// </summary>
		public async Task<bool> IsEmpty(string path, CancellationToken token)
		{
			BrowseDirectoryResponseDto response = await this.GetBrowseDirectoryInfoAsync(
				new BrowseDirectoryRequestDto { Path = path, Count = 1 },
				token).ConfigureAwait(false);
			return response.TotalCount == 0;
		}

		/// <summary>
		/// The node's user message is preferred, with the reason used as a fallback when it is
		/// null.
		/// </summary>
		private static string CreateMessage(string message, AsperaErrorDto error) =>
			error == null
				? message
				: string.Format(CultureInfo.CurrentCulture, CoreStrings.AsperaNodeDetailExceptionMessage, message, error.UserMessage ?? error.Reason);

		private async Task<FileInfoDto> GetInfoAsync(string path, CancellationToken token)
		{
			FilesInfoResponseDto response = await this.GetFilesInfoAsync(
				new FilesInfoRequestDto { Paths = new List<PathRequestDto> { new PathRequestDto { Path = path } } },
				token).ConfigureAwait(false);
			// Returns null when the response, its Paths list or the first entry of that list is
			// missing.
			return response?.Paths?.FirstOrDefault();
		}

		/// <summary>
		/// Retry attempt n waits 2^n seconds, so attempt 3 waits 8 seconds. Both code callbacks
		/// ignore the code: one yields the endpoint, and the other fills the caller's message
		/// template with the host as its first argument.
		/// </summary>
		private Task<T> PostAsync<T>(string endpoint, object request, string errorMessage, CancellationToken token)
		{
			var client = new RestClient(this.ConnectionInfo, this.log, this.TimeoutSeconds, this.MaxRetryAttempts);
			return client.RequestPostAsync<T>(
				endpoint,
				SerializationHelper.SerializeToJson(request),
				retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
				(exception, timespan, context) => this.log.LogError(exception, "Retry - {Timespan} - The Aspera node request '{Endpoint}' failed.", timespan, endpoint),
				code => endpoint,
				code => string.Format(CultureInfo.CurrentCulture, errorMessage, this.ConnectionInfo.Host),
				token);
		}
	}
}
