namespace Relativity.Transfer.Http
{
	using System;
	using System.Globalization;
	using System.Threading;
	using System.Threading.Tasks;
	using Resources;

	/// <summary>
	/// Http connection service.
	/// </summary>
	public class HttpConnectionService : ConnectionServiceBase
	{
		private readonly ISoapFileTransferService fileTransferService;
		private readonly Workspace workspace;

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpConnectionService"/> class.
		/// </summary>
		/// <param name="connectionInfo">connection information</param>
		/// <param name="workspace">workspace info</param>
		/// <param name="fileSystemService">file system service</param>
		/// <param name="log">transfer log</param>
		/// <param name="context">diagnostics context</param>
		/// <param name="configuration">configuration</param>
		public HttpConnectionService(RelativityConnectionInfo connectionInfo, Workspace workspace, ClientConfiguration configuration, IFileSystemService fileSystemService, ITransferLog log, DiagnosticsContext context)
			: base(connectionInfo, configuration, fileSystemService, log, context)
		{
			if (workspace == null)
			{
				throw new ArgumentNullException(nameof(workspace));
			}

			this.workspace = workspace;
			// A plain ClientConfiguration is wrapped in a new HttpClientConfiguration so the SOAP
			// service always gets the HTTP-specific settings.
			this.fileTransferService = new SoapFileTransferService(connectionInfo, workspace, (configuration as HttpClientConfiguration) ?? new HttpClientConfiguration(configuration), this.FileSystemService, log);
		}

		/// <summary>
		/// Gets the client display name.
		/// </summary>
		/// <returns>client name</returns>
		public override string ClientDisplayName => "Web";

		/// <summary>
		/// Gets the client guid.
		/// </summary>
		/// <returns>client guid</returns>
		public override Guid ClientId => Guid.Parse("18F9E382-288C-4B6D-8AE8-FBA4D88CD841");

		#region Methods

		/// <summary>
		/// Runs any pre transfer tests before performing the actual connection test.
		/// </summary>
		/// <param name="token">cancellation token</param>
		/// <returns>a future class</returns>
		protected override async Task RunPreTestsAsync(CancellationToken token)
		{
			// The base pre-test step runs first and is awaited.
			await base.RunPreTestsAsync(token).ConfigureAwait(false);
			// Logs in once before the upload and download tests so that they start with a session.
			fileTransferService.Login();
		}

		/// <summary>
		/// Run an upload test.
		/// </summary>
		/// <param name="token">cancellation token</param>
		/// <returns>a future class</returns>
		protected override async Task TestUploadAsync(CancellationToken token)
		{
			// The temp file is pushed to the workspace default file share, with the temp file id
			// as its name, so the download test can fetch it back by that id.
			var transferPath = new TransferPath
			{
				SourcePath = TempFile,
				TargetPath = this.workspace.DefaultFileShareUncPath,
				TargetFileName = TempFileId.ToString(),
				Direction = TransferDirection.Push
			};

			var response = await this.fileTransferService.UploadAsync(transferPath, token, null).ConfigureAwait(false);

			// Any status other than Completed fails the check, and the status is put into the
			// message.
			if (response.Status != TransferPathStatus.Completed)
			{
				throw new TransferException(string.Format(CultureInfo.CurrentCulture, HttpStrings.ConnectionCheckUploadFailedMessage, this.ClientDisplayName, response.Status));
			}
		}

		/// <summary>
		/// Run a download test.
		/// </summary>
		/// <param name="token">cancellation token</param>
		/// <returns>a future class</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Should treat as a warning.")]
		protected override async Task TestDownloadAsync(CancellationToken token)
		{
			// The source path is the temp file id written by the upload test, so this test depends
			// on the upload test having run first.
			TransferPath transferPath = new TransferPath
			{
				SourcePath = this.TempFileId.ToString(),
				TargetPath = this.GetTempDirectory().Directory,
				TargetFileName = this.TempFileId.ToString(),
				Direction = TransferDirection.Pull
			};
			// The key must match HttpTransferPathData.HttpTransferPathDataKey, or GetData returns
			// null and the download rejects the path. The -1 ids are set for the connection check.
			transferPath.AddData(
				HttpTransferPathData.HttpTransferPathDataKey,
				new HttpTransferPathData
				{
					ExportType = ExportType.NativeFile,
					ArtifactId = -1,
					FileFieldArtifactId = -1,
					LongTextFieldArtifactId = -1
				});

			var response = await this.fileTransferService.DownloadAsync(transferPath, token, null).ConfigureAwait(false);

			// A Completed status alone does not prove the download worked, so the local file is
			// checked below as well.
			if (response.Status != TransferPathStatus.Completed)
			{
				throw new TransferException(string.Format(CultureInfo.CurrentCulture, HttpStrings.ConnectionCheckDownloadFailedMessage, this.ClientDisplayName, response.Status));
			}

			// check if file was really downloaded.
			string filePath = this.FileSystemService.Combine(this.GetTempDirectory().Directory, this.TempFileId.ToString());
			if (!this.FileSystemService.FileExists(filePath))
			{
				throw new TransferException(HttpStrings.ConnectionCheckDownloadedFileNotFoundMessage);
			}

			// Failing to remove the remote temp file is only reported as a status message, so the
			// connection check still passes.
			try
			{
				await this.fileTransferService.RemoveTempFile(this.ConnectionInfo.WorkspaceId, this.TempFileId.ToString(), token).ConfigureAwait(false);
			}
			catch (Exception x)
			{
				this.WriteStatusMessage(string.Format(CultureInfo.CurrentCulture, HttpStrings.ConnectionCheckDeleteFileMessage, x.Message));
			}
		}

		/// <summary>
		/// Runs any post transfer tests after performing the actual connection test.
		/// </summary>
		/// <param name="token">cancellation token</param>
		/// <returns>a future</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Done on purpose.")]
		protected override async Task RunPostTestsAsync(CancellationToken token)
		{
			// The base post tests run first, and the disk space report is written after them.
			await base.RunPostTestsAsync(token).ConfigureAwait(false);
			this.WriteStatusMessage(HttpStrings.ConnectionCheckGetDriveInfoMessage);

			try
			{
				string report = await this.fileTransferService.GetDiskSpaceReportAsync(this.ConnectionInfo.WorkspaceId, token).ConfigureAwait(false);

				this.WriteStatusMessage(HttpStrings.ConnectionCheckSuccessfulMessage);
				// The report is split on both CR and LF with empty entries dropped, so CRLF line
				// endings do not produce blank lines.
				foreach (string line in report.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
				{
					this.WriteStatusMessage("\t" + line);
				}
			}
			catch (Exception x)
			{
				// Any failure, including a null report, is wrapped so the caller sees one
				// connection check error with the cause kept as the inner exception.
				throw new TransferException(HttpStrings.ConnectionCheckErrorMessage, x);
			}
		}

		#endregion
	}
}
