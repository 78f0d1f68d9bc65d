// ReSharper disable CheckNamespace
namespace Relativity.Transfer.Http
{
	using System;
	using System.Collections.Concurrent;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.IO;
	using System.Net;
	using System.Net.Http;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Threading.Tasks;
	using global::Polly;
	using Relativity.Transfer.Http.Resources;

	/// <summary>
	/// The file io service.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Fill", Justification = "This mimics the .NET service.")]
	internal sealed class FileIoService : WebApiService, IFileIoService, IDisposable
	{
		/// <summary>
		/// Each template fills its parameters in the order that GetDownloadUrl passes them, so
		/// reordering a template means changing the matching call too.
		/// </summary>
		private const string DownloadFileFileArtifactUrlTemplate = "{0}{1}/Download.aspx?ObjectArtifactID={2}&FileID={3}&AppID={4}&FileFieldArtifactID={5}&AuthenticationToken={6}";

		private const string DownloadFullTextUrlTemplate = "{0}{1}/Download.aspx?ArtifactID={2}&AppID={3}&ExtractedText=True&AuthenticationToken={4}";

		private const string DownloadLongTextFieldArtifactUrlTemplate = "{0}{1}/Download.aspx?ArtifactID={2}&AppID={3}&LongTextFieldArtifactID={4}&AuthenticationToken={5}";

		private const string DownloadNativeFileUrlTemplate = "{0}{1}/Download.aspx?ArtifactID={2}&GUID={3}&AppID={4}&AuthenticationToken={5}";

		private readonly Workspace workspace;

		private int httpChunkSize;

		/// <summary>
		/// Initializes a new instance of the <see cref="FileIoService"/> class.
		/// </summary>
		/// <param name="connectionInfo">
		/// the connection information
		/// </param>
		/// <param name="workspace">workspace info</param>
		/// <param name="configuration">
		/// The data transfer configuration.
		/// </param>
		/// <param name="userManagerService">
		/// The user Manager Service.
		/// </param>
		/// <param name="log">
		/// The transfer log.
		/// </param>
		public FileIoService(RelativityConnectionInfo connectionInfo, Workspace workspace, HttpClientConfiguration configuration, IUserManagerService userManagerService, ITransferLog log)
			: base(connectionInfo, configuration, userManagerService, log)
		{
			if (workspace == null)
			{
				throw new ArgumentNullException(nameof(workspace));
			}

			this.workspace = workspace;
			// The chunk size is read once at construction, so later configuration changes do not
			// affect this instance.
			this.httpChunkSize = this.Configuration.HttpChunkSize;
		}

		/// <summary>
		/// Downloads a file asynchronously.
		/// </summary>
		/// <param name="targetFile">
		/// The target file to save the contents of the downloaded file to.
		/// </param>
		/// <param name="path">
		/// The transfer path holding the remote path information.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <param name="progress">
		/// The progress to report if any.
		/// </param>
		/// <returns>
		/// A future task.
		/// </returns>
		public Task DownloadFileAsync(string targetFile, TransferPath path, CancellationToken token, IProgress<LargeFileProgressEventArgs> progress)
		{
			if (string.IsNullOrEmpty(targetFile))
			{
				throw new ArgumentNullException(nameof(targetFile));
			}

			// The path data is required, because without it there is no way to build a download
			// URL.
			var remotePathData = HttpTransferPathData.GetData(path);
			if (remotePathData == null)
			{
				throw new ArgumentNullException(nameof(path));
			}

			this.Initialize();
			// Any exception is retried MaxRetryAttempts times with waits of 2^n seconds, for
			// example 2, 4 and 8 seconds for three retries. The login check runs before each
			// retry.
			return Policy
				.Handle<Exception>()
				.WaitAndRetryAsync(
				this.MaxRetryAttempts,
					retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
					(exception, timeSpan, context) =>
					{
						this.Log.LogError(exception, $"DownloadFile - retry span: {timeSpan}");
						this.CheckLogin(exception);
					})
				.ExecuteAsync(
					async (ct) =>
					{
						// NOTE: This function needs to be inside the retry block so that login gets retried on unauthenticated error.
						if (string.IsNullOrEmpty(this.UserManagerService.DistributedToken))
						{
							// Logs in again when no distributed token is held; the token is part
							// of the URL built below.
							this.UserManagerService.Login();
						}
						using (HttpClientHandler handler = new HttpClientHandler())
						{
							using (HttpClient client = new HttpClient(handler))
							{
								// The URL is built inside the retried block so that it picks up
								// the token from a fresh login.
								string url = this.GetDownloadUrl(remotePathData);
								client.Timeout = TimeSpan.FromSeconds(this.TimeoutSeconds);
								handler.CookieContainer = this.Configuration.CookieContainer;
								handler.Credentials = this.ConnectionInfo.Credential.CreateCredentials();
								handler.UseCookies = true;
								handler.UseDefaultCredentials = false;
								// ResponseHeadersRead lets the body be streamed to the file
								// instead of being buffered in memory first.
								using (HttpResponseMessage response = await
									client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false))
								{
									// Internally, EnsureSuccessStatusCode extracts only http status code errors.
									response.EnsureSuccessStatusCode();

									// this will give the content length that we want
									long? contentLength = response.Content.Headers.ContentLength;
									// A missing Content-Length counts as 0 here, but the loop
									// below only runs when a length is known.
									long totalRequestBytes = contentLength ?? 0;

									// File.Create overwrites any partial file left by an earlier
									// failed attempt.
									using (FileStream fileStream = File.Create(targetFile))
									{
										using (Stream downloadStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
										{
											// The read will stop immediately when cancelland is called so no need to cancel the stream
											if ((progress != null) && contentLength.HasValue)
											{
												byte[] buffer = new byte[this.httpChunkSize];
												long totalBytesRead = 0;
												int chunkNumber = 0;
												// For example, 10 MB with a 1 MB buffer gives about
												// 10 chunks. Progress is reported after each read,
												// and a read can return fewer bytes than the buffer
												// holds.
												int totalChunks = TransferHelper.CalculateTotalChunks(totalRequestBytes, buffer.Length);

												int bytesRead;
												while ((bytesRead = await downloadStream.ReadAsync(buffer, 0, buffer.Length, token).ConfigureAwait(false)) != 0)
												{
													chunkNumber++;
													await fileStream.WriteAsync(buffer, 0, bytesRead, token).ConfigureAwait(false);
													totalBytesRead += bytesRead;

													progress?.Report(
														new LargeFileProgressEventArgs(path, totalBytesRead, totalRequestBytes, chunkNumber, totalChunks));
												}
											}
											else
											{
												// Copies entire download request to the file.
												await downloadStream.CopyToAsync(fileStream).ConfigureAwait(false);
											}
										}
									}
								}
							}
						}
					},
					token);
		}

		/// <summary>
		/// Begins the asynchronous download of a file.
		/// </summary>
		/// <param name="workspaceId">
		/// The workspace artifact identifier.
		/// </param>
		/// <param name="data">
		/// the data.
		/// </param>
		/// <param name="targetPath">
		/// The target Path.
		/// </param>
		/// <param name="fileName">
		/// The file Name.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The io response.
		/// </returns>
		public Task<IoResponse> BeginFillAsync(int workspaceId, byte[] data, string targetPath, string fileName, CancellationToken token)
		{
			this.Initialize();
			return Policy
				.Handle<Exception>()
				.WaitAndRetryAsync(
				this.MaxRetryAttempts,
					retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
					(exception, span) =>
					{
						this.Log.LogError(exception, $"Begin Fill - retry span: {span}");
						this.CheckLogin(exception);
					})
				.ExecuteAsync(ct => Task.Factory.FromAsync((callback, stateObject) => this.ServiceInstance.BeginBeginFill(workspaceId, data, targetPath, fileName, callback, stateObject), this.ServiceInstance.EndBeginFill, null), token);
		}

		/// <summary>
		/// Begins the file fill asynchronously.
		/// </summary>
		/// <param name="workspaceId">
		/// The workspace artifact identifier.
		/// </param>
		/// <param name="data">
		/// the data.
		/// </param>
		/// <param name="targetPath">
		/// The target Path.
		/// </param>
		/// <param name="fileName">
		/// The file Name.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The io response.
		/// </returns>
		public Task<IoResponse> FileFillAsync(int workspaceId, byte[] data, string targetPath, string fileName, CancellationToken token)
		{
			this.Initialize();
			return Policy
				.Handle<Exception>()
				.WaitAndRetryAsync(
				this.MaxRetryAttempts,
					retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
					(exception, span) =>
					{
						this.Log.LogError(exception, $"File Fill - retry span: {span}");
						this.CheckLogin(exception);
					})
				.ExecuteAsync(ct => Task.Factory.FromAsync((callback, stateObject) => this.ServiceInstance.BeginFileFill(workspaceId, targetPath, fileName, data, callback, stateObject), this.ServiceInstance.EndFileFill, null), token);
		}

		/// <summary>
		/// Gets a space report for the repository.
		/// </summary>
		/// <param name="workspaceId">
		/// The workspace artifact identifier.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The storage space report.
		/// </returns>
		public Task<string[][]> GetDefaultRepositorySpaceReportAsync(int workspaceId, CancellationToken token)
		{
			// Workspace ids must be positive.
			if (workspaceId <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(workspaceId));
			}

			this.Initialize();
			return Policy
				.Handle<Exception>()
				.WaitAndRetryAsync(
				this.MaxRetryAttempts,
					retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
					(exception, span) =>
					{
						this.Log.LogError(exception, $"Get default repository space report - retry span: {span}");
						this.CheckLogin(exception);
					})
				.ExecuteAsync(ct =>
					{
						Task<string[][]> t = Task.Factory.FromAsync((callback, stateObject) => this.ServiceInstance.BeginGetDefaultRepositorySpaceReport(workspaceId, callback, stateObject), this.ServiceInstance.EndGetDefaultRepositorySpaceReport, null);
						// Blocks until the call finishes or the token is cancelled, so errors are
						// raised inside the retry block.
						t.Wait(token);
						return t;
					}, token);
		}

		/// <summary>
		/// Removes a file that has already been filled with data.
		/// </summary>
		/// <param name="workspaceId">
		/// The workspace artifact identifier.
		/// </param>
		/// <param name="targetPath">
		/// The target Path.
		/// </param>
		/// <param name="fileGuid">
		/// The file guid.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// A future task.
		/// </returns>
		public Task RemoveFillAsync(int workspaceId, string targetPath, string fileGuid, CancellationToken token)
		{
			if (workspaceId <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(workspaceId));
			}

			if (string.IsNullOrEmpty(targetPath))
			{
				throw new ArgumentNullException(nameof(targetPath));
			}

			if (string.IsNullOrEmpty(fileGuid))
			{
				throw new ArgumentOutOfRangeException(nameof(fileGuid));
			}

			this.Initialize();
			return Policy
				.Handle<Exception>()
				.WaitAndRetryAsync(
				this.MaxRetryAttempts,
					retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
					(exception, span) =>
					{
						this.Log.LogError(exception, $"Remove Fill - retry span: {span}");
						this.CheckLogin(exception);
					})
				.ExecuteAsync(ct =>
					{
						Task t = Task.Factory.FromAsync((callback, stateObject) => this.ServiceInstance.BeginRemoveFill(workspaceId, targetPath, fileGuid, callback, stateObject), this.ServiceInstance.EndRemoveFill, null);
						t.Wait(token);
						return t;
					}, token);
		}

		/// <summary>
		/// Removes the temp file.
		/// </summary>
		/// <param name="workspaceId">The workspace artifact identifier.</param>
		/// <param name="fileGuid">The file guid.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>A future task</returns>
		public Task RemoveTempFile(int workspaceId, string fileGuid, CancellationToken token)
		{
			if (workspaceId <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(workspaceId));
			}

			if (string.IsNullOrEmpty(fileGuid))
			{
				throw new ArgumentOutOfRangeException(nameof(fileGuid));
			}

			this.Initialize();
			return Policy
				.Handle<Exception>()
				.WaitAndRetryAsync(
				this.MaxRetryAttempts,
					retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
					(exception, span) =>
					{
						this.Log.LogError(exception, $"Remove temp file - retry span: {span}");
						this.CheckLogin(exception);
					})
				.ExecuteAsync(ct =>
					{
						Task t = Task.Factory.FromAsync((callback, stateObject) => this.ServiceInstance.BeginRemoveTempFile(workspaceId, fileGuid, callback, stateObject), this.ServiceInstance.EndRemoveTempFile, null);
						t.Wait(token);
						return t;
					}, token);
		}

		private string GetDownloadUrl(HttpTransferPathData remotePathData)
		{
			var host = this.ConnectionInfo.Host;
			// When the workspace has no download handler URL, the default application name is
			// used.
			var appName = this.workspace.DownloadHandlerUrl ?? "relativity.distributed";

			// check export type
			switch (remotePathData.ExportType)
			{
				case ExportType.FileFieldArtifact:

					// View a file object.
					return string.Format(
						CultureInfo.InvariantCulture,
						DownloadFileFileArtifactUrlTemplate,
						host,
						appName,
						remotePathData.ArtifactId,
						remotePathData.FileId,
						this.ConnectionInfo.WorkspaceId,
						remotePathData.FileFieldArtifactId,
						this.UserManagerService.DistributedToken);

				case ExportType.FullText:

					// view full text file
					return string.Format(
						CultureInfo.InvariantCulture,
						DownloadFullTextUrlTemplate,
						host,
						appName,
						remotePathData.ArtifactId,
						this.ConnectionInfo.WorkspaceId,
						this.UserManagerService.DistributedToken);

				case ExportType.LongTextFieldArtifact:

					// view long text
					return string.Format(
						CultureInfo.InvariantCulture,
						DownloadLongTextFieldArtifactUrlTemplate,
						host,
						appName,
						remotePathData.ArtifactId,
						this.ConnectionInfo.WorkspaceId,
						remotePathData.LongTextFieldArtifactId,
						this.UserManagerService.DistributedToken);

				case ExportType.NativeFile:

					// view native file
					return string.Format(
						CultureInfo.InvariantCulture,
						DownloadNativeFileUrlTemplate,
						host,
						appName,
						remotePathData.ArtifactId,
						remotePathData.RemoteGuid,
						this.ConnectionInfo.WorkspaceId,
						this.UserManagerService.DistributedToken);

				// An unknown export type gives an empty URL instead of throwing.
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// The explicit interface members pass straight through to the base class properties, so
		/// settings made through IFileIoService change the retry count and timeout used above.
		/// </summary>
		int IFileIoService.MaxRetryAttempts
		{
			get => base.MaxRetryAttempts;
			set => base.MaxRetryAttempts = value;
		}

		double IFileIoService.TimeoutSeconds
		{
			get => base.TimeoutSeconds;
			set => base.TimeoutSeconds = value;
		}
	}
}
