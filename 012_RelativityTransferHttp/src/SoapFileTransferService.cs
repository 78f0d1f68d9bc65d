namespace Relativity.Transfer.Http
{
	using System;
	using System.IO;
	using System.Threading;
	using System.Threading.Tasks;
	using Relativity.Transfer;

	/// <summary>
	/// Represents the soap file transfer service.
	/// </summary>
	internal sealed class SoapFileTransferService : ISoapFileTransferService, IDisposable
	{
		/// <summary>
		/// The file system service.
		/// </summary>
		private readonly IFileSystemService fileSystemService;

		/// <summary>
		/// The Relativity connection information.
		/// </summary>
		private readonly RelativityConnectionInfo connectionInfo;

		/// <summary>
		/// The Relativity user manager service proxy.
		/// </summary>
		private readonly IUserManagerService userManagerService;

		/// <summary>
		/// The Relativity file I/O service proxy.
		/// </summary>
		private readonly IFileIoService fileIoService;

		/// <summary>
		/// The chunk size to use when transferring files to and from the server.
		/// </summary>
		private readonly int chunkSize;

		/// <summary>
		/// Flags whether to create directories or not.
		/// </summary>
		private readonly bool createDirectories;

		/// <summary>
		/// Determines whether the object has already been disposed.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// The log service.
		/// </summary>
		private readonly ITransferLog logger;

		/// <summary>
		/// Initializes a new instance of the <see cref="SoapFileTransferService"/> class.
		/// </summary>
		/// <param name="connectionInfo">
		/// The connection info.
		/// </param>
		/// <param name="workspace">
		/// The current workspace.
		/// </param>
		/// <param name="configuration">
		/// The current HTTP configuration.
		/// </param>
		/// <param name="fileSystemService">
		/// The file system service.
		/// </param>
		/// <param name="log">
		/// The log.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// When <paramref name="connectionInfo"/> is <see langword="null" />.
		/// When <paramref name="configuration"/> is <see langword="null" />.
		/// When <paramref name="fileSystemService"/> is <see langword="null" />.
		/// When <paramref name="log"/> is <see langword="null" />.
		/// </exception>
		public SoapFileTransferService(
			RelativityConnectionInfo connectionInfo,
			Workspace workspace,
			HttpClientConfiguration configuration,
			IFileSystemService fileSystemService,
			ITransferLog log)
		{
			if (connectionInfo == null)
			{
				throw new ArgumentNullException("connectionInfo");
			}

			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			if (fileSystemService == null)
			{
				throw new ArgumentNullException("fileSystemService");
			}

			if (log == null)
			{
				throw new ArgumentNullException("log");
			}

			this.connectionInfo = connectionInfo;
			this.fileSystemService = fileSystemService;
			this.userManagerService = new UserManagerService(this.connectionInfo, configuration, log);
			this.fileIoService = new FileIoService(this.connectionInfo, workspace, configuration, this.userManagerService, log);

			this.logger = log;
			// A chunk size of zero or less from configuration falls back to 102400 bytes, so every
			// loop below always has a positive chunk size.
			this.chunkSize = configuration.HttpChunkSize > 0 ? configuration.HttpChunkSize : ClientConfiguration.DefaultHttpChunkSize;
			this.createDirectories = configuration.CreateDirectories;
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="SoapFileTransferService"/> class.
		/// </summary>
		~SoapFileTransferService()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Authenticates via the <see cref="UserManagerService"/> service.
		/// </summary>
		public void Login()
		{
			this.userManagerService.Login();
		}

		/// <summary>
		/// Removes a temporary file.
		/// </summary>
		/// <param name="workspaceId">
		/// The workspace artifact identifier.
		/// </param>
		/// <param name="fileGuid">
		/// The file guid.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/> object.
		/// </returns>
		public Task RemoveTempFile(int workspaceId, string fileGuid, CancellationToken token)
		{
			return this.fileIoService.RemoveTempFile(workspaceId, fileGuid, token);
		}

		/// <summary>
		/// Uploads all files for the specified <paramref name="path"/>.
		/// </summary>
		/// <param name="path">
		/// The transfer path.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <param name="progress">
		/// The progress callback.
		/// </param>
		/// <returns>
		/// The <see cref="Task{TransferPathResult}"/>.
		/// </returns>
		public async Task<TransferPathResult> UploadAsync(TransferPath path, CancellationToken token, IProgress<LargeFileProgressEventArgs> progress)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			if (string.IsNullOrEmpty(path.TargetPath))
			{
				throw new ArgumentNullException("TargetPath");
			}

			// Adds a trailing backslash to the caller's TransferPath itself, so the change is
			// still there after the call returns.
			if (!path.TargetPath.EndsWith("\\"))
			{
				path.TargetPath += "\\";
			}

			var result = new TransferPathResult
			{
				Path = path,
				Status = TransferPathStatus.Queued,
				StartTime = DateTime.Now
			};

			if (token.IsCancellationRequested)
			{
				result.Status = TransferPathStatus.Cancelled;
				result.EndTime = DateTime.Now;
				return result;
			}

			// FileShare.ReadWrite lets the source be opened even while another process holds it
			// open for writing.
			using (var sourceStream = new FileStream(path.SourcePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				// The first read is the smaller of the chunk size and the file length. For
				// example, a 250,000-byte file with 102,400-byte chunks is read as 102,400, then
				// 102,400, then 45,200.
				int readLength = this.DetermineReadLength(sourceStream);
				var fileName = this.DetermineFileName(path);
				long totalBytes = sourceStream.Length;
				int totalChunks = TransferHelper.CalculateTotalChunks(totalBytes, this.chunkSize);

				this.logger.LogInformation($"Soap client begin to transfer the file of size: {totalBytes} with chunk size: {readLength} in {totalChunks} number of iterations.");

				for (int i = 0; i < totalChunks; i++)
				{
					if (token.IsCancellationRequested)
					{
						result.Status = TransferPathStatus.Cancelled;
						result.EndTime = DateTime.Now;
						return result;
					}

					// FileData sets readLength to the count actually read, so progress and byte
					// totals follow real reads, not requested sizes.
					var fileData = this.FileData(sourceStream, i, ref readLength);

					// Initializes the first part of the file.
					if (i == 0)
					{
						// Only the first chunk goes through BeginFillAsync. The name the server
						// returns replaces the local one, and later FileFillAsync calls must use
						// that returned name.
						var ioResponse = await this.fileIoService.BeginFillAsync(this.connectionInfo.WorkspaceId, fileData, path.TargetPath, fileName, token).ConfigureAwait(false);
						if (ioResponse.Success)
						{
							fileName = ioResponse.Filename;
						}
						else
						{
							throw new IOException(ioResponse.ErrorMessage);
						}
					}
					else
					{
						IoResponse response;
						response = await this.fileIoService.FileFillAsync(this.connectionInfo.WorkspaceId, fileData, path.TargetPath, fileName, token).ConfigureAwait(false);
						if (!response.Success)
						{
							// If a later chunk fails, the partly written remote file is removed
							// before throwing. A first-chunk failure throws without any removal
							// call.
							await this.fileIoService.RemoveFillAsync(this.connectionInfo.WorkspaceId, path.TargetPath, fileName, token).ConfigureAwait(false);
							throw new IOException(response.ErrorMessage);
						}
					}

					result.BytesTransferred += readLength;
					result.Checksum = string.Empty;

					progress?.Report(new LargeFileProgressEventArgs(path, result.BytesTransferred, totalBytes, i + 1, totalChunks));

					// Adjust length of next file chunk
					readLength = (sourceStream.Position + this.chunkSize) > sourceStream.Length ? Convert.ToInt32(sourceStream.Length - sourceStream.Position) : this.chunkSize;
				}

				result.EndTime = DateTime.Now;
				// A cancellation that arrives after the last chunk still reports the path as
				// Cancelled.
				result.Status = token.IsCancellationRequested ? TransferPathStatus.Cancelled : TransferPathStatus.Completed;

				return result;
			}
		}

		/// <summary>
		/// Downloads a specific <see cref="TransferPath"/> source file to the <see cref="TransferPath"/> target path.
		/// </summary>
		/// <param name="path">
		/// The transfer path.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <param name="progress">
		/// The progress callback.
		/// </param>
		/// <returns>
		/// The <see cref="Task{TransferPathResult}"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// When <paramref name="path"/> is <see langword="null" />.
		/// When <see cref="TransferPath.TargetPath" /> is <see langword="null" />.
		/// </exception>
		public async Task<TransferPathResult> DownloadAsync(TransferPath path, CancellationToken token, IProgress<LargeFileProgressEventArgs> progress)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			if (string.IsNullOrEmpty(path.TargetPath))
			{
				throw new ArgumentNullException("TargetPath");
			}

			var result = new TransferPathResult
			{
				Path = path,
				Status = TransferPathStatus.Queued,
				StartTime = DateTime.Now
			};

			if (token.IsCancellationRequested)
			{
				result.Status = TransferPathStatus.Cancelled;
				result.EndTime = DateTime.Now;
				return result;
			}

			var targetFileName = path.TargetFileName ?? this.fileSystemService.GetFileName(path.SourcePath);
			var targetFile = Path.Combine(path.TargetPath, targetFileName);
			// The target folder is created only when CreateDirectories is enabled. Otherwise the
			// folder has to exist already.
			if (this.createDirectories && !Directory.Exists(path.TargetPath))
			{
				Directory.CreateDirectory(path.TargetPath);
			}

			await this.fileIoService.DownloadFileAsync(targetFile, path, token, progress).ConfigureAwait(false);

			// BytesTransferred is the length of the file on disk after the download, not a sum of
			// progress reports.
			var fileItem = this.fileSystemService.GetFileItem(targetFile);
			result.BytesTransferred = fileItem.Length;

			result.EndTime = DateTime.Now;
			result.Status = token.IsCancellationRequested ? TransferPathStatus.Cancelled : TransferPathStatus.Completed;

			return result;
		}

		/// <summary>
		/// Gets the disk space reports for the current resource pool.
		/// </summary>
		/// <param name="workspaceId">The workspace artifact id.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>
		/// The <see cref="Task{TResult}"/>.
		/// </returns>
		public async Task<string> GetDiskSpaceReportAsync(int workspaceId, CancellationToken token)
		{
			var report = new System.Text.StringBuilder();
			var results = await this.fileIoService.GetDefaultRepositorySpaceReportAsync(workspaceId, token).ConfigureAwait(false);
			if (results != null)
			{
				foreach (var result in results)
				{
					// The line break is added before the length check. An entry with fewer than
					// two items that comes after earlier text still adds a break and nothing else.
					if (report.Length > 0)
					{
						report.AppendLine();
					}

					if (result.Length > 1)
					{
						// A two-item entry such as ["Free", "10 GB"] is written as "Free: 10 GB".
						report.AppendFormat("{0}: {1}", result[0], result[1]);
					}
				}
			}

			return report.ToString();
		}

		/// <summary>
		/// Dispose managed and unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose this instance of the object.
		/// </summary>
		/// <param name="disposing">Flag whether this is called from the deterministic disposing method.</param>
		private void Dispose(bool disposing)
		{
			// Dispose can run more than once. The finalizer path passes false, so the service
			// proxies are disposed only from Dispose().
			if (!this.disposed)
			{
				if (disposing)
				{
					if (this.userManagerService != null)
					{
						this.userManagerService.Dispose();
					}

					if (this.fileIoService != null)
					{
						this.fileIoService.Dispose();
					}
				}

				this.disposed = true;
			}
		}

		/// <summary>
		/// Loads a specific number of bytes from the stream with a try/catch around exceptions.
		/// </summary>
		/// <param name="sourceStream">
		/// The stream.
		/// </param>
		/// <param name="chunkNumber">
		/// The current chunk number.  Used when logging.
		/// </param>
		/// <param name="readLength">
		/// The read length.
		/// </param>
		/// <returns>
		/// The array of bytes loaded from the stream.
		/// </returns>
		private byte[] FileData(Stream sourceStream, int chunkNumber, ref int readLength)
		{
			byte[] buffer = null;
			int readStreamLength = 0;

			try
			{
				// A negative size makes the array allocation throw OverflowException. The catch logs
				// the chunk state and rethrows, and the command maps OverflowException to an Error issue.
				buffer = new byte[readLength];
				// Stream.Read may return fewer bytes than requested, which is why readLength is
				// reassigned and the buffer cut to the bytes read: the whole buffer is sent.
				readStreamLength = sourceStream.Read(buffer, 0, readLength);
				readLength = readStreamLength;
				Array.Resize(ref buffer, readStreamLength);
			}
			catch (OverflowException)
			{
				this.logger.LogInformation($"Iteration (chunk number): {chunkNumber}");
				this.logger.LogInformation($"Bytes that were supposed to be read from the file stream: {readLength}");
				this.logger.LogInformation($"Bytes that were read from the file stream:: {readStreamLength}");
				this.logger.LogInformation(buffer != null ? $"Buffer size: {buffer.Length}" : "Buffer was not initialized.");
				throw;
			}

			return buffer;
		}

		/// <summary>
		/// Determines the read length.
		/// </summary>
		/// <param name="sourceStream">The stream.</param>
		/// <returns>The read length.</returns>
		private int DetermineReadLength(Stream sourceStream)
		{
			int curReadLength = this.chunkSize;

			// Here the file is shorter than an int chunk size, so the conversion to int always
			// fits.
			if (sourceStream.Length < this.chunkSize)
			{
				curReadLength = Convert.ToInt32(sourceStream.Length);
			}

			return curReadLength;
		}

		/// <summary>
		/// Determines the file name based on the target file name.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>The file name or the GUID of the target file name is not set.</returns>
		private string DetermineFileName(TransferPath path)
		{
			// Name precedence is the target file name, then the name taken from the target path,
			// then a new GUID.
			if (!string.IsNullOrEmpty(path.TargetFileName))
			{
				return path.TargetFileName;
			}

			var fileName = this.fileSystemService.GetFileName(path.TargetPath);
			if (!string.IsNullOrEmpty(fileName))
			{
				return fileName;
			}

			return Guid.NewGuid().ToString();
		}
	}
}
