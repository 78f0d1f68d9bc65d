using System;
using System.Collections.Generic;
using System.Linq;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines a wrapper used for accessing the core transfer result.
	/// </summary>
	public sealed class TransferResult : ITransferResult
	{
		/// <summary>
		/// Prevents multiple threads from accessing resources at the same time.
		/// </summary>
		private static readonly object SyncRoot = new object();

		/// <summary>
		/// A collection of registered transfer issues.
		/// </summary>
		private readonly List<ITransferIssue> registeredTransferIssues = new List<ITransferIssue>();

		/// <summary>
		/// A collection of statistics registered for this object.
		/// </summary>
		private readonly List<ITransferStatistics> registeredStatistics = new List<ITransferStatistics>();

		/// <summary>
		/// Contains a reference to the configuration used for a transfer request.
		/// </summary>
		private ClientConfiguration clientConfiguration;

		/// <summary>
		/// Contains a reference to the minimum data rate.
		/// </summary>
		private int minDataRateMbps;

		/// <summary>
		/// Contains a reference to the target data rate.
		/// </summary>
		private int targetDataRateMbps;

		/// <summary>
		/// Contains a reference to when the transfer started.
		/// </summary>
		private DateTime? startTime;

		/// <summary>
		/// Contains a reference to when the transfer ended.
		/// </summary>
		private DateTime? endTime;

		/// <summary>
		/// Specifies an issue index to track the ordering of the issues.
		/// </summary>
		private int issueIndex;

		/// <summary>
		/// Contains a reference to the transfer status.
		/// </summary>
		private TransferStatus status;

		/// <summary>
		/// Contains a reference to the transfer request.
		/// </summary>
		private ITransferRequest request;

		/// <summary>
		/// Contains a reference to the number of retries.
		/// </summary>
		private int retryCount;

		/// <summary>
		/// Contains a reference to the total failed files.
		/// </summary>
		private long totalFailedFiles;

		/// <summary>
		/// Contains a reference to the total fatal errors.
		/// </summary>
        private long totalFatalErrors;

		/// <summary>
		/// Contains a reference to the total files not found.
		/// </summary>
		private long totalFilesNotFound;

		/// <summary>
		/// Contains a reference to the total file permissions errors.
		/// </summary>
		private long totalFilePermissionErrors;

		/// <summary>
		/// Contains a reference to the total bad path errors.
		/// </summary>
		private long totalBadPathErrors;

		/// <summary>
		/// Contains a reference to the total skipped files.
		/// </summary>
		private long totalSkippedFiles;

		/// <summary>
		/// Contains a reference to the total transferred bytes.
		/// </summary>
		private long totalTransferredBytes;

		/// <summary>
		/// Contains a reference to the total transferred files.
		/// </summary>
		private long totalTransferredFiles;

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferResult"/> class
		/// </summary>
		public TransferResult()
		{
			// Each assignment goes through the locked property setter, so construction takes the
			// static lock once per field; the values match the field defaults and make the initial
			// state explicit.
			this.Configuration = null;
			this.EndTime = null;
			this.MinDataRateMbps = 0;
			this.Request = null;
			this.RetryCount = 0;
			this.StartTime = null;
			this.Status = TransferStatus.NotStarted;
			this.TargetDataRateMbps = 0;
			this.TotalFailedFiles = 0;
			this.TotalFatalErrors = 0;
			this.TotalFilesNotFound = 0;
			this.TotalFilePermissionErrors = 0;
			this.TotalBadPathErrors = 0;
			this.TotalSkippedFiles = 0;
			this.TotalTransferredBytes = 0;
			this.TotalTransferredFiles = 0;
			this.issueIndex = 0;
		}

		/// <summary>
		/// Gets or sets a reference to the configuration used for a transfer request.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage(
			"Microsoft.Usage",
			"CA2227:CollectionPropertiesShouldBeReadOnly",
			Justification = "This is designed to support assignments.")]
		public ClientConfiguration Configuration
		{
			get
			{
				// SyncRoot is static, so this lock is shared by every TransferResult instance in
				// the process, not just this one.
				lock (SyncRoot)
				{
					return this.clientConfiguration;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.clientConfiguration = value;
				}
			}
		}

		/// <summary>
		/// Gets the elapsed time.
		/// </summary>
		public TimeSpan Elapsed
		{
			get
			{
				// Elapsed is zero until both timestamps are set, so a running or never-started
				// transfer reports no elapsed time instead of throwing on a null value.
				if (!this.EndTime.HasValue || !this.StartTime.HasValue)
				{
					return TimeSpan.FromSeconds(0);
				}

				// Start and end are read under separate lock acquisitions, so a concurrent setter
				// can change one between the reads. For example, a start of 10:00:00 and an end of
				// 10:00:30 gives 30 seconds.
				return this.EndTime.Value - this.StartTime.Value;
			}
		}

		/// <summary>
		/// Gets or sets a reference to when the transfer ended.
		/// </summary>
		public DateTime? EndTime
		{
			get
			{
				lock (SyncRoot)
				{
					return this.endTime;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.endTime = value;
				}
			}
		}

		/// <summary>
		/// Gets the references to the registered transfer issues.
		/// </summary>
		public IReadOnlyList<ITransferIssue> Issues
		{
			get
			{
				lock (SyncRoot)
				{
					// Returns a snapshot copy taken under the lock, so callers can enumerate it
					// while other threads keep registering issues.
					return new List<ITransferIssue>(this.registeredTransferIssues);
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to the minimum data rate.
		/// </summary>
		public int MinDataRateMbps
		{
			get
			{
				lock (SyncRoot)
				{
					return this.minDataRateMbps;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.minDataRateMbps = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to the transfer request.
		/// </summary>
		public ITransferRequest Request
		{
			get
			{
				lock (SyncRoot)
				{
					return this.request;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.request = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to the number of retries.
		/// </summary>
		public int RetryCount
		{
			get
			{
				lock (SyncRoot)
				{
					return this.retryCount;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.retryCount = value;
				}
			}
		}

		/// <summary>
		/// Gets references to the statistics.
		/// </summary>
		public IReadOnlyList<ITransferStatistics> Statistics => this.registeredStatistics;

		/// <summary>
		/// Gets or sets the transfer status.
		/// </summary>
		public TransferStatus Status
		{
			get
			{
				lock (SyncRoot)
				{
					return this.status;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.status = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to when the transfer started.
		/// </summary>
		public DateTime? StartTime
		{
			get
			{
				lock (SyncRoot)
				{
					return this.startTime;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.startTime = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to the target data rate.
		/// </summary>
		public int TargetDataRateMbps
		{
			get
			{
				lock (SyncRoot)
				{
					return this.targetDataRateMbps;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.targetDataRateMbps = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to the total failed files.
		/// </summary>
		public long TotalFailedFiles
		{
			get
			{
				lock (SyncRoot)
				{
					return this.totalFailedFiles;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.totalFailedFiles = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to the total fatal errors.
		/// </summary>
		public long TotalFatalErrors
		{
			get
			{
				lock (SyncRoot)
				{
					return this.totalFatalErrors;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.totalFatalErrors = value;
				}
			}
		}
	
		/// <summary>
		/// Gets or sets a reference to the total files not found.
		/// </summary>
		public long TotalFilesNotFound
		{
			get
			{
				lock (SyncRoot)
				{
					return this.totalFilesNotFound;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.totalFilesNotFound = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to the total file permissions errors.
		/// </summary>
		public long TotalFilePermissionErrors
		{
			get
			{
				lock (SyncRoot)
				{
					return this.totalFilePermissionErrors;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.totalFilePermissionErrors = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to the total errors associated to bad transfer paths.
		/// </summary>
		public long TotalBadPathErrors
		{
			get
			{
				lock (SyncRoot)
				{
					return this.totalBadPathErrors;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.totalBadPathErrors = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to the total skipped files.
		/// </summary>
		public long TotalSkippedFiles
		{
			get
			{
				lock (SyncRoot)
				{
					return this.totalSkippedFiles;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.totalSkippedFiles = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to the total transferred bytes.
		/// </summary>
		public long TotalTransferredBytes
		{
			get
			{
				lock (SyncRoot)
				{
					return this.totalTransferredBytes;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.totalTransferredBytes = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a reference to the total transferred files.
		/// </summary>
		public long TotalTransferredFiles
		{
			get
			{
				lock (SyncRoot)
				{
					return this.totalTransferredFiles;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.totalTransferredFiles = value;
				}
			}
		}

		/// <summary>
		/// Gets a reference to transfer issue that may or may not have triggered a fatal error.
		/// </summary>
		public ITransferIssue TransferError => this.DetermineLastIssueForFailedTransfer();

		/// <summary>
		/// Gets a reference to the transfer rate in megabytes per second.
		/// </summary>
		public double TransferRateMbps
		{
			get
			{
				// Like Elapsed, the rate is zero until both timestamps exist, which keeps the
				// helper from seeing a missing duration.
				if (!this.EndTime.HasValue || !this.StartTime.HasValue)
				{
					return 0;
				}

				// The duration is passed in seconds. For example, a 10:00:00 start and a 10:00:20
				// end pass 20.0 along with the transferred byte count.
				return TransferHelper.CalculateTransferRateMbps(this.TotalTransferredBytes, (this.EndTime.Value - this.StartTime.Value).TotalSeconds);
			}
		}

		/// <summary>
		/// Registers an issue to keep track of transfer issues.
		/// </summary>
		/// <param name="message">The issue message.</param>
		/// <param name="attributes">A series of flags related to the issue.</param>
		public void RegisterIssue(string message, IssueAttributes attributes)
		{
			// Routes to the full overload with no path and no code, so every issue still receives
			// an index.
			this.RegisterIssue(message, null, attributes, null);
		}

		/// <summary>
		/// Registers an issue to keep track of transfer issues.
		/// </summary>
		/// <param name="message">The issue message.</param>
		/// <param name="path">The path pair used for the failed transfer request.</param>
		/// <param name="attributes">A series of flags related to the issue.</param>
		/// <param name="code">A transfer client code.</param>
		public void RegisterIssue(string message, TransferPath path, IssueAttributes attributes, int? code)
		{
			this.RegisterIssue(
                new TransferIssue
                    {
						Message = message,
                        Path = path,
                        Attributes = attributes,
                        Code = code
                    });
		}

		/// <summary>
		/// Registers an issue to keep track of transfer issues.
		/// </summary>
		/// <param name="issue">An object containing information about the issue.</param>
		public void RegisterIssue(TransferIssue issue)
		{
			// Null is rejected before the lock is taken, so the index counter never advances for a
			// rejected call.
			if (issue == null)
			{
				throw new ArgumentNullException(nameof(issue));
			}

            lock (SyncRoot)
            {
                // Increment and add happen under one lock, so indexes are unique and follow list
                // order. The first issue gets 1, the second gets 2, and so on.
                this.issueIndex = this.issueIndex + 1;
                // The caller's object is changed in place; its Index is overwritten with this
                // result's counter.
                issue.Index = this.issueIndex;
                this.registeredTransferIssues.Add(issue);
            }
		}

		/// <summary>
		/// Registers one or more issues to keep track of transfer issues.
		/// </summary>
		/// <param name="issues">A collection of issues to keep track of transfer issues.</param>
		public void RegisterIssues(IEnumerable<ITransferIssue> issues)
		{
			// The whole batch is indexed inside one lock, so issues from one call get consecutive
			// indexes with no interleaving from other threads.
			if (issues == null)
			{
				throw new ArgumentNullException(nameof(issues));
			}

			lock (SyncRoot)
			{
				foreach (ITransferIssue sourceIssue in issues)
				{
					this.issueIndex = this.issueIndex + 1;
					// A new TransferIssue is built from each entry and the index is set on that
					// new object, so the caller's instances keep their own Index values.
					TransferIssue issue = new TransferIssue(sourceIssue) { Index = this.issueIndex };
					this.registeredTransferIssues.Add(issue);
				}
			}
		}

		/// <summary>
		/// Registers a statistics object with the result.
		/// </summary>
		/// <param name="statistics">An object containing copied statistics.</param>
		public void RegisterStatistics(ITransferStatistics statistics)
		{
			// Null statistics are rejected so that the list never holds null entries.
			if (statistics == null)
			{
				throw new ArgumentNullException(nameof(statistics));
			}

			lock (SyncRoot)
			{
				this.registeredStatistics.Add(statistics);
			}
		}

		/// <summary>
		/// Goes through all registered issues to find an issue that caused a transfer to fail.
		/// </summary>
		/// <returns>A transfer issue.</returns>
		private ITransferIssue DetermineLastIssueForFailedTransfer()
		{
			// The whole selection runs under the lock, so the issues list and Status are read as
			// one consistent view.
			lock (SyncRoot)
			{
				// make sure we actually have issues
				if (this.registeredTransferIssues.Count == 0)
				{
					// With no issues at all, the result is null whatever the Status, including
					// Failed or Fatal; the generic fallback below is not reached from here.
					return null;
				}

				// search for an error in registered issues
				ITransferIssue possibleError = this.registeredTransferIssues
					                               .OrderBy(x => x.Attributes.HasFlag(IssueAttributes.Error) ? 0 : 1)
					                               .ThenBy(y => y.Attributes.HasFlag(IssueAttributes.File))
					                               .ThenBy(z => z.Index)
					                               .FirstOrDefault(
						                               x => x.Attributes.HasFlag(IssueAttributes.Error));

				// check to see if the transfer failed and there was a job error
				if (this.Status == TransferStatus.Failed || this.Status == TransferStatus.Fatal)
				{
					// Reached only when no issue carries the Error flag. Sorting on the Job flag
					// puts true last, and then by index, so LastOrDefault returns the newest Job
					// issue. If no Job issue exists, it returns the newest issue of any kind.
					ITransferIssue jobError = possibleError ?? this.registeredTransferIssues
						                          .OrderBy(y => y.Attributes.HasFlag(IssueAttributes.Job))
						                          .ThenBy(x => x.Index).LastOrDefault();

					// fallback to a generic issue
					return jobError ?? new TransferIssue
						       {
							       Message = CoreStrings.TransferJobErrorMessage,
							       Attributes = IssueAttributes.Error
						       };
				} 

				// For a job that did not fail, only an issue flagged as Error is returned. The
				// ordering puts Error issues first, then non-File before File issues, then the
				// lowest index, so the earliest job-level error wins over file errors.
				return possibleError;
			}
		}
	}
}
