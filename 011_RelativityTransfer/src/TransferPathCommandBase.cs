namespace Relativity.Transfer
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.IO;
	using System.Security;
	using System.Threading;
	using Relativity.Transfer.Paths;
	using Polly;
	using Relativity.Transfer.Resources;


	/// <summary> This abstract base class provide the common transfer transfer-path execution methods and properties.
	/// </summary>
	public abstract class TransferPathCommandBase : ITransferPathCommand
	{
		#region Fields
		/// <summary>
		/// A concurrent bag lets path commands running in parallel register issues without locking.
		/// The bag does not keep insertion order.
		/// </summary>
		private readonly ConcurrentBag<ITransferIssue> issues = new ConcurrentBag<ITransferIssue>();

		/// <summary>
		/// This is set in PreExecute, and statistics measure elapsed time from it. Before
		/// PreExecute runs it is DateTime.MinValue.
		/// </summary>
		private DateTime startTime;

		/// <summary>
		/// The configuration flags below are read lazily once and then cached, so a configuration
		/// change made after the first read is not seen. The lazy read is not synchronized.
		/// </summary>
		private bool? fileNotFoundErrorsDisabled;

		private bool? filePermissionErrorsRetry;

		private int? fileSystemChunkSize;

		private int? maxJobRetryAttempts;

		private bool? overwriteFiles;

		private bool? preserveDates;
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the Command class.
		/// </summary>
		/// <param name="log">Transfer log</param>
		/// <param name="request">Transfer request</param>
		/// <param name="jobService">Transfer job service</param>
		/// <param name="fileSystemService">File system service</param>
		/// <param name="configuration">Configuration</param>
		protected TransferPathCommandBase(
			ITransferLog log,
			ITransferRequest request,
			ITransferJobService jobService,
			IFileSystemService fileSystemService,
			ClientConfiguration configuration)
		{
			if (log == null)
			{
				throw new ArgumentNullException(nameof(log));
			}

			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}

			if (jobService == null)
			{
				throw new ArgumentNullException(nameof(jobService));
			}

			if (fileSystemService == null)
			{
				throw new ArgumentNullException(nameof(fileSystemService));
			}

			this.Log = log;
			this.Request = request;
			this.Configuration = configuration;
			this.JobService = jobService;
			this.FileSystemService = fileSystemService;
			this.LargeFileProgressProvider = null;
			// The path status checker is built from the configuration, so it shares that
			// configuration's retry settings.
			this.PathStatusChecker = new RetryablePathStatusChecker(this.Configuration);

			if (request.Context != null && request.Context.LargeFileProgressEnabled)
			{
				// A progress provider exists only when the request context enables it. Otherwise
				// large file reports are dropped.
				this.LargeFileProgressProvider =
					new LargeFileProgress(this.OnLargeFileProgress, request.Context.LargeFileProgressRateSeconds);
			}
		}
		#endregion

		#region Properties

		/// <summary> Returns the path status checker.
		/// </summary>
		protected internal IPathStatusChecker PathStatusChecker { get; }

		/// <summary>
		/// Gets the issues
		/// </summary>
		public IReadOnlyList<ITransferIssue> Issues => new List<ITransferIssue>(this.issues);

		/// <summary> Returns a configured <see cref="IFileSystemService"/> instance.
		/// </summary>
		protected IFileSystemService FileSystemService { get; }

		/// <summary> Returns a configured <see cref="ITransferJobService"/> instance.
		/// </summary>
		protected ITransferJobService JobService { get; }

		/// <summary>
		/// Gets the configuration
		/// </summary>
		protected ClientConfiguration Configuration { get; }

		/// <summary>
		/// Gets the flag that determines whether file not found exceptions are disabled.
		/// </summary>
		protected bool FileNotFoundErrorsDisabled
		{
			get
			{
				if (!this.fileNotFoundErrorsDisabled.HasValue)
				{
					this.fileNotFoundErrorsDisabled = this.Configuration.FileNotFoundErrorsDisabled;
				}

				return this.fileNotFoundErrorsDisabled.Value;
			}
		}

		/// <summary>
		/// Gets the flag that determines whether permission errors can be retried.
		/// </summary>
		protected bool FilePermissionErrorsRetry
		{
			get
			{
				if (!this.filePermissionErrorsRetry.HasValue)
				{
					this.filePermissionErrorsRetry = this.Configuration.PermissionErrorsRetry;
				}

				return this.filePermissionErrorsRetry.Value;
			}
		}

		/// <summary>
		/// Gets the file system file read/write chunk size 
		/// </summary>
		protected int FileSystemChunkSize
		{
			get
			{
				if (!this.fileSystemChunkSize.HasValue)
				{
					// A zero or negative configured chunk size falls back to 16384 bytes, which is
					// 16 KiB.
					this.fileSystemChunkSize = this.Configuration.FileSystemChunkSize > 0 
						? this.Configuration.FileSystemChunkSize 
						: ClientConfiguration.DefaultFileSystemChunkSize;
				}

				return this.fileSystemChunkSize.Value;
			}
		}

		/// <summary> Returns a configured <see cref="ITransferLog"/> instance.
		/// </summary>
		protected ITransferLog Log { get; }

		/// <summary>
		/// Gets the maximum number of retry attempts.
		/// </summary>
		protected int MaxJobRetryAttempts
		{
			get
			{
				if (!this.maxJobRetryAttempts.HasValue)
				{
					this.maxJobRetryAttempts = this.Configuration.MaxJobRetryAttempts;
				}

				return this.maxJobRetryAttempts.Value;
			}
		}

		/// <summary>
		/// Gets the large file transfer progress provider.
		/// </summary>
		protected IProgress<LargeFileProgressEventArgs> LargeFileProgressProvider { get; }

		/// <summary> Returns the large file progress provider rate in seconds.
		/// </summary>
		protected double LargeFileProgressRateSeconds =>
			(this.LargeFileProgressProvider as LargeFileProgress)?.LargeFileProgressRateSeconds ?? 0.0;

		/// <summary>
		/// Gets the flag that determines whether existing files should be overwritten.
		/// </summary>
		protected bool OverwriteFiles
		{
			get
			{
				if (!this.overwriteFiles.HasValue)
				{
					this.overwriteFiles = this.Configuration.OverwriteFiles;
				}

				return this.overwriteFiles.Value;
			}
		}

		/// <summary>
		/// Gets the flag that is used to determine if dates should be preserved between transfers.
		/// </summary>
		protected bool PreserveDates
		{
			get
			{
				if (!this.preserveDates.HasValue)
				{
					this.preserveDates = this.Configuration.PreserveDates;
				}

				return this.preserveDates.Value;
			}
		}

		/// <summary>
		/// Gets the request
		/// </summary>
		protected ITransferRequest Request { get; }
		#endregion

		#region Methods

		/// <summary>
		/// Executes a transfer against a path supplied to the command.
		/// </summary>
		/// <param name="path">The transfer path object.</param>
		/// <param name="token">The cancellation token.</param>
		public virtual TransferPathResult Execute(TransferPath path, CancellationToken token)
		{
			if (path == null)
			{
				throw new ArgumentNullException(nameof(path));
			}

			if (string.IsNullOrEmpty(path.SourcePath))
			{
				throw new ArgumentException(CoreStrings.SourcePathArgumentExceptionMessage, nameof(path));
			}

			if (string.IsNullOrEmpty(path.TargetPath))
			{
				throw new ArgumentException(CoreStrings.TargetPathArgumentExceptionMessage, nameof(path));
			}

			// A request that is already canceled returns Canceled without publishing any progress
			// and without calling OnExecute.
			if (token.IsCancellationRequested)
			{
				return new TransferPathResult
				{
					Path = path,
					Status = TransferPathStatus.Canceled,
					StartTime = DateTime.Now
				};
			}

			var result = new TransferPathResult
			{
				Path = path,
				Status = TransferPathStatus.Started,
				StartTime = DateTime.Now
			};

			// The token is checked again after the result is built, so a cancellation that arrives
			// in between still skips execution.
			if (token.IsCancellationRequested)
			{
				result.Status = TransferPathStatus.Canceled;

				return result;
			}

			// Progress is published once with Started status before OnExecute runs and once
			// afterwards, so listeners see both states.
			this.PublishTransferPathProgress(result);

			result = this.OnExecute(path, token);

			// Whether a status counts as completed is decided by the job service, not by the
			// derived command.
			result.Completed = this.JobService.IsCompleted(result.Status);

			this.PublishTransferPathProgress(result);

			return result;
		}

		/// <summary>
		/// Completes the transfer request and allows the command to perform cleanup.
		/// </summary>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		public virtual void PostExecute(CancellationToken token)
		{
			this.OnPostExecute(token);
		}

		/// <summary>
		/// Prepares the command for a transfer request.
		/// </summary>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		public virtual void PreExecute(CancellationToken token)
		{
			this.Log.LogTransferInformation(
				this.Request,
				"Preparing to perform a pre-execute check for the '{ClientId}' client...",
				this.Configuration.ClientId);

			this.OnPreExecute(token);

			// The start time is recorded only after OnPreExecute succeeds, so preparation time is
			// not counted in the transfer time.
			this.startTime = DateTime.Now;

			this.Log.LogTransferInformation(
				this.Request,
				"The '{ClientId}' pre-execute check is successful.",
				this.Configuration.ClientId);
		}

		/// <summary>
		/// Completes the transfer request and allows the command to perform cleanup.
		/// </summary>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		protected virtual void OnPostExecute(CancellationToken token)
		{
			this.PublishTransferStatistics(true);
		}

		/// <summary>
		/// Prepares the command for a transfer request.
		/// </summary>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		protected virtual void OnPreExecute(CancellationToken token)
		{
		}

		/// <summary>
		/// Executes a transfer against a path supplied to the command.
		/// </summary>
		/// <param name="path">The transfer path object.</param>
		/// <param name="token">The cancellation token.</param>
		protected abstract TransferPathResult OnExecute(TransferPath path, CancellationToken token);

		/// <summary>
		/// Publishes a transfer path progress event.
		/// </summary>
		/// <param name="result">The transfer path result object.</param>
		protected void PublishTransferPathProgress(TransferPathResult result)
		{
			if (result == null)
			{
				throw new ArgumentNullException(nameof(result));
			}

			// For file paths the target file is filled in lazily. An invalid path is logged as a
			// warning instead of failing the publish.
			if (result.Path.PathAttributes.HasFlag(TransferPathAttributes.File) && string.IsNullOrEmpty(result.TargetFile))
			{
				try
				{
					result.TargetFile = PathHelper.GetTargetFilePath(
						result.Path.SourcePath,
						result.Path.TargetPath,
						result.Path.TargetFileName);
				}
				catch (ArgumentException exception)
				{
					this.Log.LogTransferWarning(
						exception,
						this.Request,
						"Failed to retrieve the {TransferDirection} target file path from the {TransferClient} transfer path object.",
						result.Path.Direction,
						this.Configuration.Client);
				}
			}

			this.Request.Context?.PublishTransferPathProgress(this.Request, result);
		}

		/// <summary>
		/// Publishes a transfer issue event.
		/// </summary>
		/// <param name="issue">The transfer issue object.</param>
		protected void PublishTransferJobIssue(ITransferIssue issue)
		{
			this.Request.Context?.PublishTransferJobIssue(this.Request, issue);
		}

		/// <summary>
		///     Publishes a transfer issue event.
		/// </summary>
		/// <param name="issue">
		///     The transfer issue object.
		/// </param>
		protected void PublishTransferFileIssue(ITransferIssue issue)
		{
			this.Request.Context?.PublishTransferPathIssue(this.Request, issue);
		}

		/// <summary>
		/// Publishes a transfer statistics event.
		/// </summary>
		protected void PublishTransferStatistics(bool force)
		{
			// The elapsed time uses the wall clock and covers the time since PreExecute.
			this.JobService.Statistics.TransferTimeSeconds = (DateTime.Now - this.startTime).TotalSeconds;
			this.JobService.PublishStatistics(force);
		}

		/// <summary>
		/// Publishes a large file progress event.
		/// </summary>
		/// <param name="path">The transfer path object.</param>
		/// <param name="totalTransferredBytes">The total transferred bytes.</param>
		/// <param name="totalBytes">The total bytes.</param>
		/// <param name="progress">The progress in percentage.</param>
		protected void PublishLargeFileProgress(
			TransferPath path,
			long totalTransferredBytes,
			long totalBytes,
			double progress)
		{
			this.PublishLargeFileProgress(new LargeFileProgressEventArgs(path, totalTransferredBytes, totalBytes, progress));
		}

		/// <summary>
		/// Publishes a large file progress event.
		/// </summary>
		/// <param name="path">The transfer path object.</param>
		/// <param name="totalTransferredBytes">The total transferred bytes.</param>
		/// <param name="totalBytes">The total bytes.</param>
		/// <param name="chunkNumber">The chunk number.</param>
		/// <param name="totalChunks">The total chunks.</param>
		protected void PublishLargeFileProgress(
			TransferPath path,
			long totalTransferredBytes,
			long totalBytes,
			int chunkNumber,
			int totalChunks)
		{
			this.PublishLargeFileProgress(
				new LargeFileProgressEventArgs(path, totalTransferredBytes, totalBytes, chunkNumber, totalChunks));
		}

		/// <summary>
		/// Publishes a large file progress event.
		/// </summary>
		/// <param name="args">The large file progress event arguments object.</param>
		protected void PublishLargeFileProgress(LargeFileProgressEventArgs args)
		{
			if (args == null)
			{
				throw new ArgumentNullException(nameof(args));
			}

			// Reports are routed through the progress provider, which calls OnLargeFileProgress.
			// When no provider exists, nothing is reported.
			this.LargeFileProgressProvider?.Report(args);
		}

		/// <summary>
		/// Publishes a transfer request event.
		/// </summary>
		/// <param name="status">The transfer request status.</param>
		protected void PublishTransferRequest(TransferRequestStatus status)
		{
			this.Request.Context?.PublishTransferRequest(this.Request, status);
		}

		/// <summary>
		/// Registers an issue.
		/// </summary>
		/// <param name="issue">The transfer issue object.</param>
		protected void RegisterIssue(ITransferIssue issue)
		{
			if (issue == null)
			{
				// A null issue is ignored rather than rejected.
				return;
			}

			this.issues.Add(issue);

			// An issue with no path is published as a job-level issue, and one with a path is
			// published as a file-level issue.
			if (issue.Path == null)
			{
				this.PublishTransferJobIssue(issue);
			}
			else
			{
				this.PublishTransferFileIssue(issue);
			}
		}

		/// <summary>
		/// Handles a cancellation event.
		/// </summary>
		/// <param name="result">The transfer path result object.</param>
		protected void HandleCancel(TransferPathResult result)
		{
			if (result == null)
			{
				throw new ArgumentNullException(nameof(result));
			}

			result.Status = TransferPathStatus.Canceled;
			var currentTime = DateTime.Now;

			// Existing start and end times are kept. Only missing ones are set, and both are set
			// to the same moment.
			if (result.StartTime == null)
			{
				result.StartTime = currentTime;
			}

			if (result.EndTime == null)
			{
				result.EndTime = currentTime;
			}

			this.RegisterIssue(
				new TransferIssue
				{
					Attributes = IssueAttributes.Canceled | IssueAttributes.Job,
					MaxRetryAttempts = this.Configuration.MaxJobRetryAttempts,
					Message = CoreStrings.TransferCancelledMessage,
					RetryAttempt = this.JobService.Statistics.RetryAttempt,
					IsRetryable = false,
					Timestamp = DateTime.Now
				});

			this.Log.LogInformation(CoreStrings.TransferCommandCancellationRequestMessage);
		}

		/// <summary>
		/// Resolves whether the transfer issue should be registered as a warning or an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "A method is more appropriate.")]
		protected IssueAttributes GetWarningErrorAttribute()
		{
			// The warning should only be logged if the system is still retrying.
			return this.JobService.Statistics.RetryAttempt > this.Configuration.MaxJobRetryAttempts
				? IssueAttributes.Error
				: IssueAttributes.Warning;
		}

		/// <summary>
		/// Handles a large file progress event.
		/// </summary>
		/// <param name="e">A <see cref="LargeFileProgressEventArgs" /> that contains the event data.</param>
		/// <exception cref="ArgumentNullException">If the <paramref name="e" /> parameter is a null reference.</exception>
		protected virtual void OnLargeFileProgress(LargeFileProgressEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException(nameof(e));
			}

			// A path that is unknown to the job service is skipped, but the event is still
			// published and statistics are still updated.
			var jobTransferPath = this.JobService.GetJobTransferPath(e.Path);
			if (jobTransferPath != null)
			{
				jobTransferPath.Path.Bytes = e.TotalBytes;
				jobTransferPath.BytesTransferred = e.TotalTransferredBytes;
			}

			if (this.Request.Context != null)
			{
				this.Request.Context.PublishLargeFileProgress(e);
			}

			// A value of false lets the job service throttle statistics publishing, unlike the
			// forced publish in OnPostExecute.
			this.PublishTransferStatistics(false);
		}

		/// <summary>
		/// Handles an <see cref="UnauthorizedAccessException"/> exception.
		/// </summary>
		/// <param name="path">The transfer path object.</param>
		/// <param name="exception">The <see cref="UnauthorizedAccessException"/> exception.</param>
		/// <param name="result">The transfer path result object.</param>
		/// <param name="maxRetryAttempts">The maximum number of retry attempts.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Method Specifically for this Exception")]
		protected TransferPathResult HandleUnauthorizedAccessException(
			TransferPath path,
			UnauthorizedAccessException exception,
			TransferPathResult result,
			int maxRetryAttempts)
		{
			if (path == null)
			{
				throw new ArgumentNullException(nameof(path));
			}

			if (exception == null)
			{
				throw new ArgumentNullException(nameof(exception));
			}

			if (result == null)
			{
				throw new ArgumentNullException(nameof(result));
			}

			var message =
				$"Insufficient permissions to transfer [{path.SourcePath}] to [{path.TargetPath}]. {exception.Message}";
			var logMessage =
				"The user doesn't have permissions to the {SourcePath} or {TargetPath} path.";

			// When retry is enabled, the error is recorded as a retryable issue and returned with
			// PermissionsError status instead of being thrown.
			if (this.FilePermissionErrorsRetry)
			{
				this.Log.LogWarning(exception, logMessage, path.SourcePath, path.TargetPath);
				this.RegisterIssue(
					new TransferIssue
					{
						Attributes = IssueAttributes.File | IssueAttributes.ReadWritePermissions | this.GetWarningErrorAttribute(),
						Code = exception.HResult,
						MaxRetryAttempts = maxRetryAttempts,
						Message = message,
						Path = path,
						IsRetryable = true,
						RetryAttempt = this.JobService.Statistics.RetryAttempt,
						Timestamp = DateTime.Now
					});

				result.Status = TransferPathStatus.PermissionsError;
				result.EndTime = DateTime.Now;

				return result;
			}

			this.Log.LogError(exception, logMessage, path.SourcePath, path.TargetPath);
			this.RegisterIssue(
				new TransferIssue
				{
					Attributes = IssueAttributes.Error | IssueAttributes.File | IssueAttributes.ReadWritePermissions,
					Code = exception.HResult,
					MaxRetryAttempts = maxRetryAttempts,
					Message = message,
					Path = path,
					IsRetryable = false,
					RetryAttempt = this.JobService.Statistics.RetryAttempt,
					Timestamp = DateTime.Now
				});

			// The issue is registered before the exception is thrown, so it stays recorded even
			// though the transfer stops.
			throw new TransferException(exception.Message, exception, true);
		}
		#endregion
	}
}
