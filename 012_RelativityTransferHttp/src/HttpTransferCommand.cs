/*
 * Executes one transfer path over HTTP and turns each outcome into a path status, job statistics
 * and published issues. OnPreExecute logs in through the SOAP service before paths run and only
 * publishes issues when that fails, never throwing. OnExecute blocks on the service's async upload
 * or download, updates the job's shared statistics and maps exceptions either to a returned status
 * or to a TransferException, whose third argument is true for ArgumentException and for statuses
 * resolved as Fatal. HandleAggregateException and GetIssueAttributesFromException derive
 * IssueAttributes for each inner exception, and PublishTransferIssue stamps the retry limit and
 * current attempt on each issue.
 */
namespace Relativity.Transfer.Http
{
	using System;
	using System.IO;
	using System.Net.Http;
	using System.Threading;
	using Relativity.Transfer;
	using Relativity.Transfer.Http.Issues;
	using Relativity.Transfer.Http.Paths;
	using Relativity.Transfer.Http.Resources;
	using Relativity.Transfer.Paths;

	/// <summary>
	/// Represents the transfer path command.
	/// </summary>
	internal sealed class HttpTransferCommand : TransferPathCommandBase
	{
		/// <summary>
		/// The log preface.
		/// </summary>
		private const string LogPrefix = "HTTP Transfer Command";

		/// <summary>
		/// The configuration.
		/// </summary>
		private readonly HttpClientConfiguration configuration;

		/// <summary>
		/// The high level file transfer service.
		/// </summary>
		private readonly ISoapFileTransferService fileTransferService;

		/// <summary>
		/// The issue builder factory.
		/// </summary>
		private readonly HttpTransferIssueBuilderFactory issueBuilderFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpTransferCommand"/> class.
		/// </summary>
		/// <param name="log">
		/// The log.
		/// </param>
		/// <param name="request">
		/// The transfer request.
		/// </param>
		/// <param name="jobService">
		/// The transfer job service.
		/// </param>
		/// <param name="fileSystemService">
		/// The file system service.
		/// </param>
		/// <param name="configuration">
		/// The configuration.
		/// </param>
		/// <param name="fileTransferService">
		/// The high-level file transfer service.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// When <paramref name="fileTransferService"/> is <see langword="null" />.
		/// When <paramref name="configuration"/> is <see langword="null" />.
		/// </exception>
		public HttpTransferCommand(
			ITransferLog log,
			ITransferRequest request,
			ITransferJobService jobService,
			IFileSystemService fileSystemService,
			HttpClientConfiguration configuration,
			ISoapFileTransferService fileTransferService)
			: base(log, request, jobService, fileSystemService, configuration)
		{
			if (fileTransferService == null)
			{
				throw new ArgumentNullException("fileTransferService");
			}

			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			this.fileTransferService = fileTransferService;
			this.configuration = configuration;
			// The issue builder factory gets the same configuration the command keeps for its
			// retry limit.
			this.issueBuilderFactory = new HttpTransferIssueBuilderFactory(this.configuration);
		}

		/// <summary>
		/// Transfers the specified path.
		/// </summary>
		/// <param name="path">The transfer path.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>The resulting value indicating what should happen after the transfer.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "There are numerous exceptions and exception types to check for improved error handling.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed OK.")]
		protected override TransferPathResult OnExecute(TransferPath path, CancellationToken token)
		{
			// This check sits outside the try, so a null path escapes as ArgumentNullException
			// without the ArgumentException branch publishing an issue.
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			// If Direction is neither Upload nor Download, the switch does nothing and this Queued
			// result is returned with zero bytes added to the statistics.
			var result = new TransferPathResult
			{
				Path = path,
				Status = TransferPathStatus.Queued,
				StartTime = DateTime.Now
			};

			try
			{
				if (token.IsCancellationRequested)
				{
					result.Status = TransferPathStatus.Cancelled;
					result.EndTime = DateTime.Now;
					return result;
				}

				// Progress reporting is created only when a provider is attached; otherwise null
				// is passed and the service skips reporting.
				var largeFileProgress = this.LargeFileProgressProvider != null
											? new LargeFileProgress(this.OnLargeFileProgress, this.LargeFileProgressRateSeconds)
											: null;
				switch (this.Request.Direction)
				{
					case TransferDirection.Upload:
						{
							var task = this.fileTransferService.UploadAsync(path, token, largeFileProgress);
							// Wait rethrows a faulted task as AggregateException, so failures
							// raised inside the async service methods land in the
							// AggregateException branch, not the typed catches; cancelling the
							// token during the wait throws OperationCanceledException instead.
							task.Wait(token);
							result = task.GetAwaiter().GetResult();
							break;
						}

					case TransferDirection.Download:
						{
							var task = this.fileTransferService.DownloadAsync(path, token, largeFileProgress);
							task.Wait(token);
							result = task.GetAwaiter().GetResult();
							break;
						}
				}

				// A skipped path counts as a transferred file just like a completed one.
				if (result.Status == TransferPathStatus.Completed || result.Status == TransferPathStatus.Skipped)
				{
					this.JobService.Statistics.TotalTransferredFiles += 1;
				}

				// Bytes are added for every result, including a partial upload that stopped on
				// cancellation.
				this.JobService.Statistics.TotalTransferredBytes += result.BytesTransferred;

				// Publish the statistics just on a new file basis.
				this.PublishTransferStatistics(false);

				// A cancellation seen after the transfer overrides the status, even Completed,
				// after the statistics were already updated.
				if (token.IsCancellationRequested)
				{
					result.Status = TransferPathStatus.Cancelled;
					result.EndTime = DateTime.Now;
				}

				return result;
			}
			catch (ArgumentException ex)
			{
				this.Log.LogError(ex, "The transfer path contains one or more invalid data.");
				// ArgumentException stops the process, and the rethrow passes true, unlike the
				// IOException and general branches.
				var attribute = IssueAttributes.ProcessStopped | IssueAttributes.IssueError | IssueAttributes.Error;
				this.PublishTransferIssue(path, attribute, ex);
				throw new TransferException(ex.Message, ex, true);
			}
			catch (UnauthorizedAccessException ex)
			{
				// Access errors go to the base handler with the configured job retry limit, which
				// decides the returned result.
				return this.HandleUnauthorizedAccessException(path, ex, result, this.configuration.MaxJobRetryAttempts);
			}
			catch (IOException ex)
			{
				this.Log.LogError(ex, $"An error occurred in File IO when {this.FormatPathInfo(path)}.");
				IssueAttributes attribute = IssueAttributes.ContinueJob | IssueAttributes.ContinueTransfer | IssueAttributes.IssueError | this.GetWarningErrorAttribute();
				this.PublishTransferIssue(path, attribute, ex);
				throw new TransferException(ex.Message, ex, false);
			}
			catch (OperationCanceledException)
			{
				// HandleCancel updates the current result, which is returned instead of
				// rethrowing.
				this.HandleCancel(result);
				return result;
			}
			catch (AggregateException ex)
			{
				// Order matters: PathSkipped wins over PathPending, and both win over the
				// resolver. Example: a FileNotFoundException inner exception carries PathSkipped,
				// so the path is returned as Failed rather than thrown.
				IssueAttributes issueAttributes = this.HandleAggregateException(ex, path);

				if (issueAttributes.HasFlag(IssueAttributes.Error))
				{
					this.Log.LogError(ex, $"Error occurred during {this.FormatPathInfo(path)}");
				}
				else if (issueAttributes.HasFlag(IssueAttributes.Bypass))
				{
					this.Log.LogWarning(ex, $"Error occurred during {this.FormatPathInfo(path)} but is but is configured to bypass this specific error.");
				}

				if (issueAttributes.HasFlag(IssueAttributes.PathSkipped))
				{
					result.Status = TransferPathStatus.Failed;
					result.EndTime = DateTime.Now;
					return result;
				}

				// PathPending is always set for UnauthorizedAccessException, but the path is only
				// held as Pending when file permission retries are enabled.
				if (this.FilePermissionErrorsRetry && issueAttributes.HasFlag(IssueAttributes.PathPending))
				{
					result.Status = TransferPathStatus.Pending;
					result.EndTime = DateTime.Now;
					return result;
				}

				var resolver = new HttpPathStatusResolver(new PathStatusResolver(this.configuration));
				// The loop returns on the first inner exception, so only that one is resolved;
				// with no inner exceptions the non-fatal throw below runs.
				foreach (var exception in ex.Flatten().InnerExceptions)
				{
					var resolvedStatus = resolver.Resolve(exception);
					if (resolvedStatus == TransferPathStatus.Fatal)
					{
						// A Fatal status is rethrown with a message looked up by HttpErrorCodes
						// for that inner exception.
						throw new TransferException(HttpErrorCodes.GetErrorMessage(exception), exception, true);
					}

					result.Status = resolvedStatus;
					result.EndTime = DateTime.Now;
					return result;
				}

				throw new TransferException(ex.Message, ex, false);
			}
			catch (Exception ex)
			{
				this.Log.LogError(ex, $"Error occurred during {this.FormatPathInfo(path)}");
				var attribute = this.GetWarningErrorAttribute() | IssueAttributes.IssueError;
				this.PublishTransferIssue(path, attribute, ex);
				throw new TransferException(ex.Message, ex, false);
			}
		}

		/// <summary>
		/// Handles the pre-transfer command tasks.
		/// </summary>
		/// <param name="token">The cancellation token.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed OK.")]
		protected override void OnPreExecute(CancellationToken token)
		{
			// When already cancelled, login is skipped entirely.
			if (token.IsCancellationRequested)
			{
				return;
			}

			try
			{
				this.Log.LogInformation("{0} - Attempting to authenticate with Relativity.", LogPrefix);
				this.fileTransferService.Login();
				this.Log.LogInformation("{0} - Successfully authenticated with Relativity.", LogPrefix);
			}
			catch (AggregateException ex)
			{
				this.Log.LogError(ex, HttpStrings.AuthenticationError);
				// A null path makes the issues ProcessNotAvailable; the returned attributes are
				// ignored and nothing is thrown, so execution continues.
				this.HandleAggregateException(ex, null);
			}
			catch (Exception ex)
			{
				this.Log.LogError(ex, HttpStrings.AuthenticationError);
				// Any other login failure is published as a bypassed warning and does not stop the
				// job.
				this.PublishTransferIssue(null, IssueAttributes.IssueWarning | IssueAttributes.Bypass, ex);
			}
		}

		/// <summary>
		/// Handles aggregation exceptions.
		/// </summary>
		/// <param name="aggregateException">The aggregate exception.</param>
		/// <param name="path">The path.</param>
		/// <returns>The issue attributes for the aggregate exception.</returns>
		/// <exception cref="ArgumentNullException">
		/// When <paramref name="aggregateException"/> is <see langword="null" />.
		/// </exception>
		private IssueAttributes HandleAggregateException(AggregateException aggregateException, TransferPath path)
		{
			if (aggregateException == null)
			{
				throw new ArgumentNullException("aggregateException");
			}

			// The same starting attribute is used per exception below, so the combined value and
			// each published one share this base.
			IssueAttributes issueAttributes = path != null ? IssueAttributes.IssueError : IssueAttributes.ProcessNotAvailable;

			foreach (var exception in aggregateException.Flatten().InnerExceptions)
			{
				IssueAttributes attribute = this.GetIssueAttributesFromException(path, exception);

				issueAttributes |= attribute;

				// Each issue carries only its own exception's attributes, while the return value
				// is the union over all of them.
				this.PublishTransferIssue(path, attribute, exception);
			}

			return issueAttributes;
		}

		private IssueAttributes GetIssueAttributesFromException(TransferPath path, Exception exception)
		{
			IssueAttributes attribute = path != null ? IssueAttributes.IssueError : IssueAttributes.ProcessNotAvailable;

			// Types are compared exactly, so subclasses miss these branches. Example: an
			// ArgumentNullException lands in the final else and gets the warning-or-error
			// attribute, not ProcessStopped.
			if (exception.GetType() == typeof(UnauthorizedAccessException))
			{
				// With retries enabled the severity comes from GetWarningErrorAttribute; without
				// them the issue is always Error.
				attribute |= IssueAttributes.PathPending | IssueAttributes.IssueError | (this.FilePermissionErrorsRetry ? this.GetWarningErrorAttribute() : IssueAttributes.Error);
			}
			else if (exception.GetType() == typeof(ArgumentException))
			{
				attribute |= IssueAttributes.ProcessStopped | IssueAttributes.IssueError | IssueAttributes.Error;
			}
			else if (exception.GetType() == typeof(FileNotFoundException))
			{
				// Missing source files are bypassed when FileNotFoundErrorsDisabled is set;
				// otherwise they get the normal warning-or-error severity.
				attribute |= IssueAttributes.ContinueTransfer | IssueAttributes.PathSkipped | IssueAttributes.IssueError | (this.FileNotFoundErrorsDisabled ? IssueAttributes.Bypass : this.GetWarningErrorAttribute());
			}
			else if (exception.GetType() == typeof(DirectoryNotFoundException))
			{
				attribute |= IssueAttributes.ContinueTransfer | IssueAttributes.IssueError | IssueAttributes.PathNotFound | this.GetWarningErrorAttribute();
			}
			else if (exception.GetType() == typeof(HttpRequestException))
			{
				attribute |= IssueAttributes.ContinueTransfer | IssueAttributes.IssueError;

				// IndexOf above zero needs "409" after the first character; such messages skip the
				// path under the same bypass rule as missing files.
				if (exception.Message.IndexOf("409", StringComparison.OrdinalIgnoreCase) > 0)
				{
					attribute |= IssueAttributes.PathSkipped | (this.FileNotFoundErrorsDisabled ? IssueAttributes.Bypass : this.GetWarningErrorAttribute());
				}
				else
				{
					attribute |= this.GetWarningErrorAttribute();
				}
			}
			else if (exception.GetType() == typeof(OverflowException))
			{
				// OverflowException, which the SOAP service's chunk buffer allocation raises for a
				// negative size, is marked Error without ContinueTransfer.
				attribute |= IssueAttributes.Error;
			}
			else
			{
				attribute |= this.GetWarningErrorAttribute();
			}

			return attribute;
		}

		private void PublishTransferIssue(TransferPath path, IssueAttributes attribute, Exception exception)
		{
			// The current retry attempt is read from the job's shared statistics when the issue is
			// built, so issues from one attempt share the same number.
			var issue = this.issueBuilderFactory.Create()
				.CreateFromException(path, exception)
				.WithAttributes(attribute)
				.WithMaxRetryAttempts(this.configuration.MaxJobRetryAttempts)
				.WithRetryAttempt(this.JobService.Statistics.RetryAttempt)
				.Build();

			this.RegisterIssue(issue);
		}

		private string FormatPathInfo(TransferPath path)
		{
			// Needs a non-null path; it is only called after the null check in OnExecute. A null
			// TargetFileName is shown as empty.
			return $"'{this.Request.Direction.ToString()}' of path '{path.SourcePath}' with target name '{path.TargetFileName ?? string.Empty}' to destination '{path.TargetPath}'.";
		}
	}
}
