using System;
using Relativity.Transfer.Job;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines an implementation of <see cref="ITransferStatistics" />.
	/// </summary>
	public sealed class TransferStatistics : ITransferStatistics
	{
        /// <summary>
        /// Contains reference to a object used to sync member access.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Contains the transfer request.
        /// </summary>
        private readonly ITransferRequest transferRequest;

		/// <summary>
		/// Contains a reference to the average transfer rate in Mbps.
		/// </summary>
		private double averageTransferRateMbps;

		/// <summary>
		/// Contains a reference to transfer end time.
		/// </summary>
		private DateTime? endTime;

		/// <summary>
		/// Contains a reference to a boolean that determines if there was a job error.
		/// </summary>
        private bool jobError;

        /// <summary>
        /// Contains a reference to the job error integer code.
        /// </summary>
        private long jobErrorCode;

        /// <summary>
        /// Contains a reference to the job error string message.
        /// </summary>
        private string jobErrorMessage;

		/// <summary>
		/// Contains a reference to the estimated ending time.
		/// </summary>
		private DateTime? preCalcEndTime;

		/// <summary>
		/// Contains a reference to the estimated start time.
		/// </summary>
		private DateTime? preCalcStartTime;

		/// <summary>
		/// Contains a reference to the current progress.
		/// </summary>
		private double progress;

		/// <summary>
		/// Contains a reference to the order of this object.
		/// </summary>
		private int order;

		/// <summary>
		/// Contains a reference to the remaining time.
		/// </summary>
		private TimeSpan remainingTime;

		/// <summary>
		/// Contains a reference to the number of transfer attempts.
		/// </summary>
		private int retryAttempt;

		/// <summary>
		/// Contains a reference to transfer start time.
		/// </summary>
		private DateTime? startTime;

		/// <summary>
		/// Contains a reference to an ID.
		/// </summary>
		private Guid statisticsId;

		/// <summary>
		/// Contains a reference to the transfer rate in megabytes per second.
		/// </summary>
		private double transferRateMbps;

		/// <summary>
		/// Contains a reference to the amount of time the transfer has taken so far.
		/// </summary>
		private double transferTimeSeconds;

		/// <summary>
		/// Contains a reference to the total bad path errors.
		/// </summary>
		private long totalBadPathErrors;

		/// <summary>
		/// Contains a reference to the total failed files.
		/// </summary>
		private long totalFailedFiles;

		/// <summary>
		/// Contains a reference to the total fatal errors.
		/// </summary>
		private long totalFatalErrors;

		/// <summary>
		/// Contains a reference to the total file permission errors.
		/// </summary>
		private long totalFilePermissionErrors;

		/// <summary>
		/// Contains a reference to the total files not found.
		/// </summary>
		private long totalFilesNotFound;

		/// <summary>
		/// Contains a reference to the total request bytes.
		/// </summary>
		private long totalRequestBytes;

		/// <summary>
		/// Contains a reference to the total request files.
		/// </summary>
		private long totalRequestFiles;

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
		/// Initializes a new instance of the <see cref="TransferStatistics"/> class.
		/// </summary>
		/// <param name="request">An object containing transfer information.</param>
		public TransferStatistics(ITransferRequest request)
        {
            // A request is required because the request field is readonly and exposed by Request
            // with no setter, so it cannot be supplied later.
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // Each attempt starts with a fresh Guid, so statistics from separate attempts can be
            // told apart.
            this.AverageTransferRateMbps = 0;
			this.EndTime = null;
            this.Id = Guid.NewGuid();
            this.JobError = false;
			this.JobErrorMessage = null;
			this.JobErrorCode = 0;
			this.PreCalcEndTime = null;
			this.PreCalcStartTime = null;
			this.RemainingTime = TimeSpan.Zero;
			this.RetryAttempt = 0;
			this.StartTime = null;
			this.TotalFailedFiles = 0;
			this.TotalFatalErrors = 0;
			this.TotalFilesNotFound = 0;
			this.TotalFilePermissionsErrors = 0;
			this.TotalBadPathErrors = 0;
			this.TotalRequestBytes = 0;
			this.TotalRequestFiles = 0;
			this.TotalSkippedFiles = 0;
			this.TotalTransferredBytes = 0;
			this.TotalTransferredFiles = 0;
            this.transferRequest = request;
			this.TransferTimeSeconds = 0;
            // The rate is written to the field directly, unlike the other values here, which go
            // through their locked setters.
            this.transferRateMbps = 0;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferStatistics"/> class.
		/// </summary>
		/// <param name="source">An object containing transfer statistics.</param>
		public TransferStatistics(ITransferStatistics source)
		{
			// This copy constructor backs DeepCopy; it keeps the source Id and Request, so the
			// copy still identifies the same attempt.
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}

            // Each source property is read under the source's own lock, one value at a time, so a
            // copy taken while the source is being updated can mix values from before and after a
            // change.
            this.AverageTransferRateMbps = source.AverageTransferRateMbps;
            this.EndTime = source.EndTime;
            this.Id = source.Id;
            this.JobError = source.JobError;
			this.JobErrorCode = source.JobErrorCode;
			this.JobErrorMessage = source.JobErrorMessage;
			this.PreCalcEndTime = source.PreCalcEndTime;
			this.PreCalcStartTime = source.PreCalcStartTime;
			this.RemainingTime = source.RemainingTime;
			this.RetryAttempt = source.RetryAttempt;
			this.StartTime = source.StartTime;
			this.TotalFailedFiles = source.TotalFailedFiles;
			this.TotalFatalErrors = source.TotalFatalErrors;
			this.TotalFilesNotFound = source.TotalFilesNotFound;
			this.TotalFilePermissionsErrors = source.TotalFilePermissionsErrors;
			this.TotalBadPathErrors = source.TotalBadPathErrors;
			this.TotalRequestBytes = source.TotalRequestBytes;
			this.TotalRequestFiles = source.TotalRequestFiles;
			this.TotalSkippedFiles = source.TotalSkippedFiles;
			this.TotalTransferredBytes = source.TotalTransferredBytes;
			this.TotalTransferredFiles = source.TotalTransferredFiles;
            // The request reference itself is shared with the source, not copied.
            this.transferRequest = source.Request;
			this.TransferTimeSeconds = source.TransferTimeSeconds;
			this.TransferRateMbps = source.TransferRateMbps;
			this.Progress = source.Progress;
			this.Order = source.Order;
        }

		/// <summary>
		/// Gets or sets the average transfer rate in Mbps.
		/// </summary>
		public double AverageTransferRateMbps
		{
			get
			{
				// SyncRoot is static, so every TransferStatistics instance contends on this single
				// lock.
				lock (SyncRoot)
				{
					return this.averageTransferRateMbps;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.averageTransferRateMbps = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the optional ending time.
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
		/// Gets or sets an ID assigned to this object. If the transfer fails and is retried, this gives a mechanism to track attempts.
		/// </summary>
		public Guid Id
		{
			get
			{
				lock (SyncRoot)
				{
					return this.statisticsId;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.statisticsId = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets a boolean that determines if there was a job error.
        /// </summary>
        public bool JobError
        {
            get
            {
                lock (SyncRoot)
                {
                    return this.jobError;
                }
            }

            set
            {
                lock (SyncRoot)
                {
                    this.jobError = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the job error code.
        /// </summary>
        public long JobErrorCode
        {
            get
            {
                lock (SyncRoot)
                {
                    return this.jobErrorCode;
                }
            }

            set
            {
                lock (SyncRoot)
                {
                    this.jobErrorCode = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the job error message.
        /// </summary>
        public string JobErrorMessage
        {
            get
            {
                lock (SyncRoot)
                {
                    return this.jobErrorMessage;
                }
            }

            set
            {
                lock (SyncRoot)
                {
                    this.jobErrorMessage = value;
                }
            }
        }

		/// <summary>
		/// Gets or sets the order of this object.
		/// </summary>
		public int Order
		{
			get
			{
				lock (SyncRoot)
				{
					return this.order;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.order = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the estimated ending time.
		/// </summary>
		public DateTime? PreCalcEndTime
		{
			get
			{
				lock (SyncRoot)
				{
					return this.preCalcEndTime;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.preCalcEndTime = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the estimated start time.
		/// </summary>
		public DateTime? PreCalcStartTime
		{
			get
			{
				lock (SyncRoot)
				{
					return this.preCalcStartTime;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.preCalcStartTime = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the current progress.
		/// </summary>
		public double Progress
		{
			get
			{
				lock (SyncRoot)
				{
					return this.progress;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.progress = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the remaining time in the transfer.
		/// </summary>
		public TimeSpan RemainingTime
		{
			get
			{
				lock (SyncRoot)
				{
					return this.remainingTime;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.remainingTime = value;
				}
			}
		}

		/// <summary>
		/// Gets the request associated to these statistics. If the transfer fails and is retried, it supports mechanisms to track attempts.
		/// </summary>
		public ITransferRequest Request
		{
			// Request is read-only after construction; the lock only matches the pattern of the
			// other properties.
			get
			{
				lock (SyncRoot)
				{
					return this.transferRequest;
				}
			}
		}

		/// <summary>
		/// Gets or sets the current retry attempt. If this is the first try, this value is zero.
		/// </summary>
		public int RetryAttempt
		{
			// The value is zero on the first try and is stored in the retryAttempt field.
			get
			{
				lock (SyncRoot)
				{
					return this.retryAttempt;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.retryAttempt = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the transfer start time.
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
		/// Gets or sets the total bad file path errors.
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
		/// Defines a reference to the total count of failed files.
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
		/// Defines a reference to the total count of files not found.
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
		/// Gets or sets the total fatal errors.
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
		/// Gets or sets the total file permission errors.
		/// </summary>
		public long TotalFilePermissionsErrors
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
		/// Gets or sets the total number of bytes requested by the client.
		/// </summary>
		public long TotalRequestBytes
		{
			get
			{
				lock (SyncRoot)
				{
					return this.totalRequestBytes;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.totalRequestBytes = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the total number of files requested by the client.
		/// </summary>
		public long TotalRequestFiles
		{
			get
			{
				lock (SyncRoot)
				{
					return this.totalRequestFiles;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.totalRequestFiles = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the total files skipped.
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
		/// Gets or sets the total transferred bytes.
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
		/// Gets or sets the total transferred files.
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
		/// Gets or sets the transfer rate in megabytes per second.
		/// </summary>
		public double TransferRateMbps
		{
			get
			{
				lock (SyncRoot)
				{
					return this.transferRateMbps;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.transferRateMbps = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the transfer time in seconds of the transfer attempt.
		/// </summary>
		public double TransferTimeSeconds
		{
			get
			{
				lock (SyncRoot)
				{
					return this.transferTimeSeconds;
				}
			}

			set
			{
				lock (SyncRoot)
				{
					this.transferTimeSeconds = value;
				}
			}
		}

		/// <summary>
		/// Clears internal transfer statistics.
		/// </summary>
		public void Clear()
		{
			// Clear resets counters and timings but leaves Id and Request unchanged, so the object
			// still identifies the same attempt after a reset.
			this.AverageTransferRateMbps = 0;
			this.EndTime = null;
			this.JobError = false;
			this.JobErrorCode = 0;
			this.JobErrorMessage = null;
			this.PreCalcEndTime = null;
			this.PreCalcStartTime = null;
			this.RemainingTime = TimeSpan.Zero;
			this.RetryAttempt = 0;
			this.StartTime = null;
			this.TotalFailedFiles = 0;
			this.TotalFatalErrors = 0;
			this.TotalFilesNotFound = 0;
			this.TotalFilePermissionsErrors = 0;
			this.TotalBadPathErrors = 0;
			this.TotalRequestBytes = 0;
			this.TotalRequestFiles = 0;
			this.TotalSkippedFiles = 0;
			this.TotalTransferredBytes = 0;
			this.TotalTransferredFiles = 0;
			this.TransferTimeSeconds = 0;
		}

		/// <summary>
		/// A helper method used for performing a deep copy.
		/// </summary>
		/// <returns>A deep copy of the object.</returns>
		public ITransferStatistics DeepCopy()
		{
			// Built through the copy constructor, so the copy keeps the same Id and shares the
			// same request reference.
			return new TransferStatistics(this);
		}

        /// <summary>
        /// Copies the totals from the provided job statistices over to this object.
        /// </summary>
        /// <param name="totals">An object containing the totals.</param>
		internal void AssignTotals(IStatisticsTotals totals)
        {
            // Totals are copied one property at a time, each under its own lock, so a reader on
            // another thread can see some totals updated and others not yet.
            TotalRequestBytes = totals.TotalRequestBytes;
            TotalRequestFiles = totals.TotalRequestFiles;
            TotalSkippedFiles = totals.TotalSkippedFiles;
            TotalTransferredBytes = totals.TotalTransferredBytes;
            TotalTransferredFiles = totals.TotalTransferredFiles;
            TotalFilesNotFound = totals.TotalFilesNotFound;
            // The source property is named TotalFilePermissionErrors, while the property here is
            // TotalFilePermissionsErrors.
            TotalFilePermissionsErrors = totals.TotalFilePermissionErrors;
            TotalBadPathErrors = totals.TotalBadPathErrors;
            TotalFailedFiles = totals.TotalFailedFiles;
            TotalFatalErrors = totals.TotalFatalErrors;
        }
    }
}
