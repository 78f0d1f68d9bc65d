using System;
using Relativity.Transfer.Job;

namespace Relativity.Transfer
{
    /// <summary>
    /// Includes properties that are specific to each transfer job and which will be used to tie together the request parameters and the logger instance.
    /// on logging messages.
    /// </summary>
    public sealed class TransferContext
    {
        #region Fields

        /// <summary>
        /// Per-file progress is off by default, so PublishLargeFileProgress drops every event until
        /// LargeFileProgressEnabled is set.
        /// </summary>
        public const bool DefaultLargeFileProgressEnabled = false;
        public const double DefaultLargeFileProgressRateSeconds = 5;
        public const bool DefaultStatisticsEnabled = true;
        /// <summary>
        /// The rate settings are only stored here; nothing in this class throttles the publish
        /// methods by them.
        /// </summary>
        public const double DefaultStatisticsRateSeconds = 2;

        /// <summary>
        /// The lock is static, so every TransferContext instance in the process shares it; property
        /// access on one job contends with every other job.
        /// </summary>
        private static readonly object SyncRoot = new Object();
        private DateTime? startTime;
        private DateTime? endTime;
        private bool largeFileProgressEnabled;
        private double largeFileProgressRateSeconds;
        private bool statisticsEnabled;
        private double statisticsRateSeconds;

        #endregion

        #region Constructors

        /// <summary>
        /// Nothing is timed until a Started request is published; the progress and statistics
        /// defaults apply until a caller changes them.
        /// </summary>
        public TransferContext()
        {
            EndTime = null;
            LargeFileProgressEnabled = DefaultLargeFileProgressEnabled;
            LargeFileProgressRateSeconds = DefaultLargeFileProgressRateSeconds;
            StartTime = null;
            StatisticsEnabled = DefaultStatisticsEnabled;
            StatisticsRateSeconds = DefaultStatisticsRateSeconds;
        }

        #endregion

        #region Events

        /// <summary>
        /// Event fired while a single file is being transferred.
        /// </summary>
        public event EventHandler<LargeFileProgressEventArgs> LargeFileProgress = (a, b) => { };

        /// <summary>
        /// Event fired when a file has successfully transferred.
        /// </summary>
        public event EventHandler<TransferPathProgressEventArgs> TransferPathProgress = (a, b) => { };

        /// <summary>
        /// Event fired when an issue occurs while transferring a path.
        /// </summary>
        public event EventHandler<TransferPathIssueEventArgs> TransferPathIssue = (a, b) => { };

        /// <summary>
        /// Event fired when a job has failed.
        /// </summary>
        public event EventHandler<TransferPathIssueEventArgs> TransferJobIssue = (a, b) => { };

        /// <summary>
        /// Event fired when a job has been retried.
        /// </summary>
        public event EventHandler<TransferJobRetryEventArgs> TransferJobRetry = (a, b) => { };

        /// <summary>
        /// Event fired on different events throughout the lifetime of the job
        /// </summary>
        public event EventHandler<TransferRequestEventArgs> TransferRequest = (a, b) => { };

        /// <summary>
        /// Event fired during the lifetime of the job whenever transfer statistics are published.  This can be used to
        /// provide progress to the user.
        /// </summary>
        public event EventHandler<TransferStatisticsEventArgs> TransferStatistics = (a, b) => { };

        #endregion

        #region Properties

        /// <summary>
        /// Stays null while a job is running, and Clear resets it before each attempt.
        /// </summary>
        public DateTime? EndTime
        {
            get
            {
                lock (SyncRoot)
                {
                    return endTime;
                }
            }
            // Only the context and the engine set the times; callers can read them but not change
            // them.
            internal set
            {
                lock (SyncRoot)
                {
                    endTime = value;
                }
            }
        }

        public bool LargeFileProgressEnabled
        {
            get
            {
                lock (SyncRoot)
                {
                    return largeFileProgressEnabled;
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    largeFileProgressEnabled = value;
                }
            }
        }

        public double LargeFileProgressRateSeconds
        {
            get
            {
                lock (SyncRoot)
                {
                    return largeFileProgressRateSeconds;
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    largeFileProgressRateSeconds = value;
                }
            }
        }

        public DateTime? StartTime
        {
            get
            {
                lock (SyncRoot)
                {
                    return startTime;
                }
            }
            internal set
            {
                lock (SyncRoot)
                {
                    startTime = value;
                }
            }
        }

        public bool StatisticsEnabled
        {
            get
            {
                lock (SyncRoot)
                {
                    return statisticsEnabled;
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    statisticsEnabled = value;
                }
            }
        }

        public double StatisticsRateSeconds
        {
            get
            {
                lock (SyncRoot)
                {
                    return statisticsRateSeconds;
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    statisticsRateSeconds = value;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Publish the large file progress.
        /// </summary>
        /// <param name="args">The large file progress args.</param>
        public void PublishLargeFileProgress(LargeFileProgressEventArgs args)
        {
            // With large file progress off, the event is not raised at all and the args are
            // discarded.
            if (!LargeFileProgressEnabled)
            {
                return;
            }
            LargeFileProgress(this, args);
        }

        /// <summary>
        /// Publish the path progress.
        /// </summary>
        /// <param name="request">The request for the transfer.</param>
        /// <param name="result">The path result.</param>
        public void PublishTransferPathProgress(ITransferRequest request, TransferPathResult result)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }
            // The event args copy the result's fields at this moment, so later changes to the
            // result are not seen by handlers.
            TransferPathProgress(this, new TransferPathProgressEventArgs(request, result.Path, result.TargetFile, result.Status, result.Completed, result.StartTime, result.EndTime, result.BytesTransferred, result.Checksum));
        }

        /// <summary>
        /// No null check here; a null request is rejected by the event args constructor only if
        /// that constructor checks it.
        /// </summary>
        public void PublishTransferJobRetry(ITransferRequest request, int count, int maxAttempts)
        {
            TransferJobRetry(this, new TransferJobRetryEventArgs(request, count, maxAttempts));
        }

        public void PublishTransferJobIssue(ITransferRequest request, ITransferIssue issue)
        {
            // Job issues reuse the path issue args type, so the args constructor rejects a null
            // request or issue.
            TransferJobIssue(this, new TransferPathIssueEventArgs(request, issue));
        }

        /// <summary>
        /// Publish the path issue.
        /// </summary>
        /// <param name="request">The request for the transfer.</param>
        /// <param name="issue">The issue.</param>
        public void PublishTransferPathIssue(ITransferRequest request, ITransferIssue issue)
        {
            TransferPathIssue(this, new TransferPathIssueEventArgs(request, issue));
        }

        /// <summary>
        /// Publish the transfer request
        /// </summary>
        /// <param name="request">The request for the transfer.</param>
        /// <param name="status">The transfer request status.</param>
        public void PublishTransferRequest(ITransferRequest request, TransferRequestStatus status)
        {
            switch (status)
            {
                case TransferRequestStatus.Started:
                    // A new start clears any end time left from an earlier run, so a restarted job
                    // never shows both times from different runs.
                    StartTime = DateTime.Now;
                    EndTime = null;
                    break;
                // All three terminal states stamp the end time; other statuses change neither
                // time.
                case TransferRequestStatus.Canceled:
                case TransferRequestStatus.Ended:
                case TransferRequestStatus.EndedMaxRetry:
                    EndTime = DateTime.Now;
                    break;
            }
            // The times are set before handlers run, so a handler reading StartTime or EndTime
            // sees the values for this status.
            TransferRequest(this, new TransferRequestEventArgs(request, status));
        }

        /// <summary>
        /// Publish the transfer statistics.
        /// </summary>
        /// <param name="request">The request for the transfer.</param>
        /// <param name="statistics">The transfer statistics.</param>
        public void PublishTransferStatistics(ITransferRequest request, ITransferStatistics statistics)
        {
            // With statistics off, nothing is raised and the statistics object is ignored.
            if (!StatisticsEnabled)
            {
                return;
            }
            TransferStatistics(this, new TransferStatisticsEventArgs(request, statistics));
        }

        /// <summary>
        /// Clears the context properties.
        /// </summary>
        /// <param name="retry">True is retry is occurring; otherwise, false.</param>
        internal void Clear(bool retry)
        {
            // A retry keeps the original StartTime so elapsed time covers every attempt; only a
            // fresh run clears it.
            EndTime = null;
            if (!retry)
            {
                StartTime = null;
            }
        }

        #endregion
    }
}
