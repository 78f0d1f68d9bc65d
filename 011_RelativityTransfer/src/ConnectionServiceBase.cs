namespace Relativity.Transfer
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Threading;
	using System.Threading.Tasks;
	using Relativity.Transfer.Resources;

	/// <summary>
	/// Defines the core components required for performing a connection check.
	/// </summary>
	public abstract class ConnectionServiceBase : IDisposable
	{
		/// <summary>
		/// The information included in the health check response.
		/// </summary>
		private readonly ConcurrentDictionary<string, object> healthCheckDetail;

		/// <summary>
		/// The temporary directory created for this connection service.
		/// </summary>
		private TempDirectory tempDir;

		/// <summary>
		/// Whether this instance has been disposed.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Initializes a new instance of the Relativity.Transfer.ConnectionServiceBase class.
		/// </summary>
		/// <param name="connectionInfo">
		/// The connection settings that are required when making a connection.
		/// </param>
		/// <param name="configuration">
		/// The configuration used when executing a connection.
		/// </param>
		/// <param name="fileSystemService">
		/// The file system service.
		/// </param>
		/// <param name="log">
		/// The instance of <see cref="Relativity.Transfer.ITransferLog"/> that will be used for logging.
		/// </param>
		/// <param name="context">
		/// The instance of <see cref="Relativity.Transfer.DiagnosticsContext"/> that will be used for logging.
		/// </param>
		/// <exception cref="System.IO.IOException">
		/// Thrown when there was a problem creating the O/S temporal file for checks.
		/// </exception>
		protected ConnectionServiceBase(RelativityConnectionInfo connectionInfo, ClientConfiguration configuration, IFileSystemService fileSystemService, ITransferLog log, DiagnosticsContext context)
		{
			// All five dependencies are required, and the temp file name is requested from the
			// file system service only after every check has passed.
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

			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			this.ConnectionInfo = connectionInfo;
			this.Configuration = configuration;
			this.Context = context;
			this.Log = log;
			this.FileSystemService = fileSystemService;
			this.healthCheckDetail =
				new ConcurrentDictionary<string, object>();
			// A new identifier per instance, so checks run by different instances do not share a
			// temp file identity.
			this.TempFileId = Guid.NewGuid();
			// The file path is fixed for the lifetime of the instance; the upload test rewrites
			// the same path on every run.
			this.TempFile = this.FileSystemService.GetTempFileName();
		}

		/// <summary>
		/// Gets the client unique identifier.
		/// </summary>
		public abstract Guid ClientId
		{
			get;
		}

		/// <summary>
		/// Gets the client display name.
		/// </summary>
		public abstract string ClientDisplayName
		{
			get;
		}

		/// <summary>
		/// Gets the RelativityConnectionInfo that contains the settings to establish connections.
		/// </summary>
		protected RelativityConnectionInfo ConnectionInfo
		{
			get;
		}

		/// <summary>
		/// Gets the configuration that will be used for connection checks.
		/// </summary>
		protected ClientConfiguration Configuration
		{
			get;
		}

		/// <summary>
		/// Gets the <see cref="DiagnosticsContext"/> instance that is used for logging.
		/// </summary>
		protected DiagnosticsContext Context
		{
			get;
		}

		/// <summary>
		/// Gets the instance of <see cref="IFileSystemService"/> to be used.
		/// </summary>
		protected IFileSystemService FileSystemService
		{
			get;
		}

		/// <summary>
		/// Gets the unique identifier for the temporal file used for the connection check.
		/// </summary>
		protected Guid TempFileId
		{
			get;
		}

		/// <summary>
		/// Gets the path of the temporal file used for the connection check.
		/// </summary>
		protected string TempFile
		{
			get;
		}

		/// <summary>
		/// Gets the <see cref="ITransferLog"/> instance that is used for logging.
		/// </summary>
		protected ITransferLog Log
		{
			get;
		}

		/// <summary>
		/// Executes the connection check asynchronously.
		/// </summary>
		/// <returns>
		/// The task that runs the connection check.
		/// </returns>
		public Task<IConnectionCheckResult> ExecConnectionCheckAsync()
		{
			return this.ExecConnectionCheckAsync(CancellationToken.None);
		}

		/// <summary>
		/// Executes the connection check asynchronously.
		/// </summary>
		/// <param name="token">
		/// The cancellation token to monitor for cancellation requests.
		/// </param>
		/// <returns>
		/// The System.Threading.Tasks.Task either completes successfully, faults, or is cancelled.
		/// </returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "Shouldn't throw on exceptions.")]
		public virtual async Task<IConnectionCheckResult> ExecConnectionCheckAsync(CancellationToken token)
		{
			// Start, stage and end messages are all published through the diagnostics context with
			// this client's id.
			string message =
				string.Format(
					CultureInfo.CurrentCulture,
					CoreStrings.ConnectionCheckStartMessage,
					this.ClientDisplayName);

			this.WriteStatusMessage(message);

			try
			{
				// Stages run strictly in order and the first one to throw skips all later stages,
				// so a failed upload means the download test never runs.
				await this.RunPreTestsAsync(token).ConfigureAwait(false);
				await this.RunUploadTestAsync(token).ConfigureAwait(false);
				await this.RunDownloadTestAsync(token).ConfigureAwait(false);
				await this.RunPostTestsAsync(token).ConfigureAwait(false);

				string success =
				string.Format(
					CultureInfo.CurrentCulture,
					CoreStrings.ConnectionCheckPassedMessage,
					this.ClientDisplayName);

				this.WriteStatusMessage(success);

				// All results share the same live detail dictionary, so entries added after a
				// result is returned still show up in it.
				return new ConnectionCheckResult(this.healthCheckDetail)
				{
					ClientId = this.ClientId,
					IsSuccessful = true
				};
			}
			catch (TransferException ex)
			{
				// A TransferException is reported with its own message only, without the generic
				// exception status line used in the last handler.
				this.WriteErrorMessage(ex.Message);

				string failMessage =
	string.Format(
		CultureInfo.InvariantCulture,
		CoreStrings.ConnectionCheckFailedMessage,
		this.ClientDisplayName);

				this.WriteStatusMessage(failMessage);

				return new ConnectionCheckResult(this.healthCheckDetail) { ClientId = this.ClientId, IsSuccessful = false, Message = ex.Message };
			}
			catch (OperationCanceledException)
			{
				string cancellationMessage =
					string.Format(
						CultureInfo.CurrentCulture,
						CoreStrings.ConnectionCheckCancellationRequestMessage);

				this.WriteStatusMessage(cancellationMessage);

				return new ConnectionCheckResult(this.healthCheckDetail) { ClientId = this.ClientId, IsSuccessful = false, Message = cancellationMessage };
			}
			catch (Exception ex)
			{
				string exceptionMessage =
					string.Format(
						CultureInfo.CurrentCulture,
						CoreStrings.ConnectionCheckExceptionMessage,
						this.ClientDisplayName);

				this.WriteStatusMessage(exceptionMessage);
				this.WriteErrorMessage(ex.Message);

				string failMessage =
				string.Format(
					CultureInfo.CurrentCulture,
					CoreStrings.ConnectionCheckFailedMessage,
					this.ClientDisplayName);

				this.WriteStatusMessage(failMessage);

				return new ConnectionCheckResult(this.healthCheckDetail) { ClientId = this.ClientId, IsSuccessful = false, Message = ex.Message };
			}
			finally
			{
				// An empty status is published after every outcome, including cancellation and
				// failure.
				this.WriteStatusMessage(string.Empty);
			}
		}

		/// <summary>
		/// Releases all the resources used by the <see cref="ConnectionServiceBase"/>.
		/// </summary>
		public void Dispose()
		{
			// The finalizer is suppressed because Dispose does all the cleanup; the private
			// Dispose(false) path releases nothing.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Tests uploading a file to Relativity.
		/// </summary>
		/// <param name="token">
		/// Used for detecting task cancellation.
		/// </param>
		/// <returns>
		/// The task object representing the connection check operation.
		/// </returns>
		protected abstract Task TestUploadAsync(CancellationToken token);

		/// <summary>
		/// Tests uploading a file to Relativity.
		/// </summary>
		/// <param name="token">
		/// Used for detecting task cancellation.
		/// </param>
		/// <returns>
		/// The task object representing the connection check operation.
		/// </returns>
		protected async Task RunUploadTestAsync(CancellationToken token)
		{
			string message =
						string.Format(
							CultureInfo.CurrentCulture,
							CoreStrings.ConnectionCheckUploadMessage,
							this.ClientDisplayName);
			this.WriteStatusMessage(message);

			// The test file is rewritten before every upload attempt, so TestUploadAsync can
			// expect TempFile to exist with fresh content.
			this.CreateTestUploadFile();
			await this.TestUploadAsync(token).ConfigureAwait(false);

			string success =
			string.Format(
				CultureInfo.InvariantCulture,
				CoreStrings.ConnectionCheckUploadSuccessMessage,
				this.TempFile,
				this.ClientDisplayName);

			this.WriteStatusMessage(success);
		}

		/// <summary>
		/// Tests downloading a file from Relativity.
		/// </summary>
		/// <param name="token">
		/// Used for detecting task cancellation.
		/// </param>
		/// <returns>
		/// The task object representing the asynchronous operation.
		/// </returns>
		protected abstract Task TestDownloadAsync(CancellationToken token);

		/// <summary>
		/// Tests downloading a file from Relativity.
		/// </summary>
		/// <param name="token">
		/// Used for detecting task cancellation.
		/// </param>
		/// <returns>
		/// The task object representing the connection check operation.
		/// </returns>
		protected async Task RunDownloadTestAsync(CancellationToken token)
		{
			string message =
						string.Format(
							CultureInfo.CurrentCulture,
							CoreStrings.ConnectionCheckDownloadMessage,
							this.ClientDisplayName,
							this.GetTempDirectory().Directory);
			this.WriteStatusMessage(message);

			await this.TestDownloadAsync(token).ConfigureAwait(false);

			string success =
			string.Format(
				CultureInfo.CurrentCulture,
				CoreStrings.ConnectionCheckDownloadSuccessMessage,
				this.ClientDisplayName);

			this.WriteStatusMessage(success);
		}

		/// <summary>
		/// Performs actions before conducting upload and download tests.
		/// </summary>
		/// <param name="token">
		/// Used for detecting task cancellation.
		/// </param>
		/// <returns>
		/// The task object representing the connection check operation.
		/// </returns>
		protected virtual Task RunPreTestsAsync(CancellationToken token)
		{
			// Default does nothing and completes at once; overrides may throw to stop the check
			// before the upload stage.
			return Task.FromResult<bool>(true);
		}

		/// <summary>
		/// Performs cleanup actions after upload and download tests are completed.
		/// </summary>
		/// <param name="token">
		/// Used for detecting task cancellation.
		/// </param>
		/// <returns>
		/// The task object representing the connection check operation.
		/// </returns>
		protected virtual Task RunPostTestsAsync(CancellationToken token)
		{
			return Task.FromResult<bool>(true);
		}

		/// <summary>
		/// Writes a status message to subscribers of the <see cref="DiagnosticsContext.DiagnosticMessage"/> event.
		/// </summary>
		/// <param name="message">
		/// The message to write.
		/// </param>
		/// <param name="args">
		/// An System.Object array containing zero or more objects to format.
		/// </param>
		protected void WriteStatusMessage(string message, params object[] args)
		{
			string messageToFormat = message;
			// Formatting is only tried when arguments are given, so a bare message with braces is
			// published unchanged.
			if (args != null && args.Length != 0)
			{
				try
				{
					// A format string that does not match the arguments falls back to the raw
					// message instead of failing the check.
					messageToFormat = string.Format(CultureInfo.CurrentCulture, message, args);
				}
				catch (FormatException)
				{
					// ignored
				}
			}

			// Context cannot be null after construction; with no subscribers the event's empty
			// default handler absorbs the call.
			this.Context?.PublishStatusMessage(this.ClientId, messageToFormat);
		}

		/// <summary>
		/// Writes an error message to subscribers of the <see cref="DiagnosticsContext.DiagnosticMessage"/> event.
		/// </summary>
		/// <param name="message">
		/// The message to write.
		/// </param>
		/// <param name="args">
		/// An System.Object array containing zero or more objects to format.
		/// </param>
		protected void WriteErrorMessage(string message, params object[] args)
		{
			string messageToFormat = message;
			if (args != null && args.Length != 0)
			{
				try
				{
					messageToFormat = string.Format(CultureInfo.CurrentCulture, message, args);
				}
				catch (FormatException)
				{
					// ignored
				}
			}

			// Errors travel on the same status channel, told apart only by the "Error : " prefix.
			this.Context?.PublishStatusMessage(this.ClientId, "Error : " + messageToFormat);
		}

		/// <summary>
		/// Gets a temporary directory that was created for this connection service.
		/// </summary>
		/// <returns>
		/// The <see cref="TempDirectory"/> instance representing the temporary directory.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Not a property.")]
		protected TempDirectory GetTempDirectory()
		{
			// Created lazily on first request and reused afterwards; this is not thread-safe, so
			// two threads calling at once could each create a directory.
			if (this.tempDir == null)
			{
				this.tempDir = new TempDirectory();
				this.tempDir.Create();
			}

			return this.tempDir;
		}

		/// <summary>
		/// Adds data that will be included in the health check response.
		/// </summary>
		/// <param name="key">
		/// The info key.
		/// </param>
		/// <param name="value">
		/// The info value.
		/// </param>
		protected void AddClientInfoToHealthCheck(string key, object value)
		{
			// An empty key is rejected as well as null, although the exception type says null.
			if (string.IsNullOrEmpty(key))
			{
				throw new ArgumentNullException("key");
			}

			// TryAdd keeps the first value given for a key; later values for the same key are
			// dropped silently.
			this.healthCheckDetail.TryAdd(key, value);
		}

		/// <summary>
		/// Adds a range of objects that will be included in the health check response.
		/// </summary>
		/// <param name="keyValuePair">
		/// The Key/Value pair collection.
		/// </param>
		protected void AddClientInfoToHealthCheck(IDictionary<string, object> keyValuePair)
		{
			if (keyValuePair == null)
			{
				throw new ArgumentNullException("keyValuePair");
			}

			// Entries are added one by one, so a null key in the dictionary throws part-way
			// through, with earlier entries already added.
			foreach (KeyValuePair<string, object> obj in keyValuePair)
			{
				this.healthCheckDetail.TryAdd(obj.Key, obj.Value);
			}
		}

		/// <summary>
		/// Creates a temporary file with lorem ipsum content.
		/// </summary>
		private void CreateTestUploadFile()
		{
			// Integer division: 8000 divided by the sample length gives the number of copies, so
			// the file holds about 8000 characters plus line breaks, rounded down to whole copies.
			var sampleTextCopies = 8000 /
#pragma warning disable SA1118 // Parameter must not span multiple lines
				("Lorem ipsum dolor sit amet, consectetur adipisicing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.").Length;
#pragma warning restore SA1118 // Parameter must not span multiple lines
			var text = string.Join(Environment.NewLine, Array.ConvertAll<int, string>(new int[sampleTextCopies], delegate (int i)
				{
					return "Lorem ipsum dolor sit amet, consectetur adipisicing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.";
				}));

			this.FileSystemService.WriteAllText(this.TempFile, text);
		}

		/// <summary>
		/// Disposes member resources.
		/// </summary>
		/// <param name="disposing">
		/// Whether this class is disposing.
		/// </param>
		private void Dispose(bool disposing)
		{
			// Repeated Dispose calls do nothing after the first.
			if (!this.disposed)
			{
				if (disposing)
				{
					this.CleanTempFile();
				}

				this.disposed = true;
			}
		}

		/// <summary>
		/// Remove temporal file from connection check.
		/// </summary>
		private void CleanTempFile()
		{
			try
			{
				// The temp directory exists only if GetTempDirectory was called.
				if (this.tempDir != null)
				{
					this.tempDir.Dispose();
				}
			}
			finally
			{
				// If the file remains after deleting the directory then delete the file.
				// The file remains if there was an issue during the connection check and the file was not deleted by the transfer.
				if (this.FileSystemService.FileExists(this.TempFile))
				{
					this.FileSystemService.DeleteFile(this.TempFile);
				}
			}
		}
	}
}
