/*
 * Runs a transfer job on a background task: callers queue source/target paths into a blocking
 * collection, and a parallel loop hands each path to the injected command, records the outcome
 * through the job service and updates the shared statistics. Start launches the task and blocks
 * until the loop is about to consume paths, or until cancellation or timeout. Stop marks the queue
 * complete and blocks until the task ends. Two auto-reset handles, each paired with a "waited"
 * flag, connect the caller's thread to the background task. Clear resets that state between runs,
 * keeping per-path records and statistics when a retry is in progress.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Relativity.Transfer.Job;
using Relativity.Transfer.Paths;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
    /// <summary>
    /// A transfer engine for transferring data from one location to another.
    /// </summary>
    public class TransferEngine : IDisposable
    {
        #region Fields

        /// <summary>
        /// Static, so every engine instance in the process locks on this same object.
        /// </summary>
        private static readonly object SyncRoot = new Object();
        private readonly ClientConfiguration configuration;
        private readonly ITransferPathCommand command;
        private readonly ITransferRequest request;
        private readonly ITransferLog log;
        private readonly ITransferJobService jobService;
        /// <summary>
        /// Set by the background task just before the parallel loop starts, and again in its
        /// finally block, to release the thread blocked in Start.
        /// </summary>
        private readonly AutoResetEvent startJobWaitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Set only in the background task's finally block, to release the thread blocked in Stop.
        /// </summary>
        private readonly AutoResetEvent stopJobWaitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Read through the BlockingCollection property, which creates it lazily;
        /// DisposeBlockingCollection nulls it so the next access builds a new, empty queue.
        /// </summary>
        private BlockingCollection<TransferPath> blockingCollection;
        private bool isRunning;
        private TransferStatus status;
        private bool disposed;
        private string errorMessage;
        /// <summary>
        /// Stays true after the first wait so repeated calls skip the handle; only Clear resets it.
        /// </summary>
        private bool startJobWaited;
        private bool stopJobWaited;

        /// <summary>
        /// Decides which path statuses count as retries, which raises the stored RetryCount in
        /// UpdateJobTransferPath.
        /// </summary>
        private readonly IPathStatusChecker pathStatusChecker;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TransferEngine"/> class.
        /// </summary>
        /// <param name="request">The transfer request.</param>
        /// <param name="log">The transfer log.</param>
        /// <param name="configuration">The transfer configuration.</param>
        /// <param name="command">The transfer path runnable command.</param>
        /// <param name="service">The transfer job service.</param>
        public TransferEngine(ITransferRequest request, ITransferLog log, ClientConfiguration configuration, ITransferPathCommand command, ITransferJobService service)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }
            this.request = request;
            this.log = log;
            this.configuration = configuration;
            this.command = command;
            jobService = service;
            disposed = false;
            IsRunning = false;
            ErrorMessage = null;

            pathStatusChecker = new RetryablePathStatusChecker(configuration);
        }

        #endregion

        #region Properties

        private BlockingCollection<TransferPath> BlockingCollection
        {
            // Lazily creates an unbounded, empty collection whenever the field is null, including
            // after DisposeBlockingCollection.
            get { return blockingCollection ?? (blockingCollection = new BlockingCollection<TransferPath>()); }
            set { blockingCollection = value; }
        }

        /// <summary>
        /// The number of source paths to process.
        /// </summary>
        public int Count
        {
            get
            {
                lock (SyncRoot)
                {
                    // Taking the lock also creates the collection on first access, so Count
                    // returns 0 before any path is added.
                    return BlockingCollection.Count;
                }
            }
        }

        /// <summary>
        /// The transfer engine error message.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                lock (SyncRoot)
                {
                    return errorMessage;
                }
            }
            private set
            {
                lock (SyncRoot)
                {
                    errorMessage = value;
                }
            }
        }

        /// <summary>
        /// The IsRunning flag.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                lock (SyncRoot)
                {
                    return isRunning;
                }
            }
            private set
            {
                lock (SyncRoot)
                {
                    isRunning = value;
                }
            }
        }

        /// <summary>
        /// The transfer issues.
        /// </summary>
        public IReadOnlyCollection<ITransferIssue> Issues
        {
            // Forwarded to the command, which gathers issues while it executes paths.
            get { return command.Issues; }
        }

        /// <summary>
        /// The transfer status.
        /// </summary>
        public TransferStatus Status
        {
            get
            {
                lock (SyncRoot)
                {
                    return status;
                }
            }
            private set
            {
                lock (SyncRoot)
                {
                    status = value;
                }
            }
        }

        private bool StartJobWaited
        {
            get
            {
                lock (SyncRoot)
                {
                    return startJobWaited;
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    startJobWaited = value;
                }
            }
        }

        private bool StopJobWaited
        {
            get
            {
                lock (SyncRoot)
                {
                    return stopJobWaited;
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    stopJobWaited = value;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add a path to the transfer engine.
        /// </summary>
        /// <param name="path">The transfer path.</param>
        /// <param name="token">The cancellation token for canceling.</param>
        public void Add(TransferPath path, CancellationToken token)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            if (string.IsNullOrEmpty(path.SourcePath))
            {
                // Both paths must be non-empty; a null or empty value is rejected before the path
                // is queued.
                throw new ArgumentException(CoreStrings.SourcePathArgumentExceptionMessage, "path");
            }
            if (string.IsNullOrEmpty(path.TargetPath))
            {
                throw new ArgumentException(CoreStrings.TargetPathArgumentExceptionMessage, "path");
            }
            // Throws OperationCanceledException if the token is canceled, and
            // InvalidOperationException once Stop has called CompleteAdding.
            BlockingCollection.Add(path, token);
            // Counted only after the add succeeds, so rejected or canceled paths are not included
            // in the total.
            jobService.Statistics.TotalRequestFiles++;
        }

        /// <summary>
        /// Clears the transfer engine state.
        /// </summary>
        public void Clear()
        {
            // A RetryAttempt of 0 means a fresh run: queued paths and all statistics are dropped.
            // On a retry, statistics are kept and only the end time and fatal-error count are
            // reset below.
            if (jobService.Statistics.RetryAttempt == 0)
            {
                DisposeBlockingCollection();
                jobService.Statistics.Clear();
            }
            jobService.Statistics.EndTime = null;
            jobService.Statistics.TotalFatalErrors = 0;
            ErrorMessage = null;
            IsRunning = false;
            Status = TransferStatus.NotStarted;
            // Resetting the handles and the waited flags lets the next Start and Stop block again
            // instead of returning straight away.
            startJobWaitHandle.Reset();
            stopJobWaitHandle.Reset();
            StartJobWaited = false;
            StopJobWaited = false;
        }

        /// <summary>
        /// Start the transfer engine.
        /// </summary>
        /// <param name="token">The cancellation token for canceling.</param>
        /// <param name="timeout">The cancellation timeout.</param>
        /// <exception cref="TransferException">Thrown when a transfer exception occurs.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the start method has already been called.</exception>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We must be careful and catch all non-fatal exceptions.")]
        public void Start(CancellationToken token, TimeSpan timeout)
        {
            if (IsRunning)
            {
                // Calling Start again while the background task is still running is rejected.
                throw new InvalidOperationException(CoreStrings.TransferFileEngineAlreadyStartedExceptionMessage);
            }
            // Replaces the queue with a new empty one, so any paths queued before Start are
            // dropped; paths must be added after Start returns.
            DisposeBlockingCollection();
            IsRunning = false;
            Task.Run(() =>
            {
                try
                {
                    // Set inside the task, so IsRunning becomes true shortly after Task.Run
                    // schedules the work rather than when Start returns.
                    IsRunning = true;
                    jobService.Statistics.StartTime = DateTime.Now;
                    log.LogTransferInformation(request, "Transfer Engine - the engine has started.");
                    DateTime? jobCompleteTimestamp = null;
                    // PreExecute runs only on the first attempt; a retry reuses whatever it
                    // prepared.
                    if (jobService.Statistics.RetryAttempt == 0)
                    {
                        command.PreExecute(token);
                    }
                    // The partitioner consumes the blocking queue while the loop runs, so paths
                    // added after Start are picked up until Stop completes adding.
                    var collectionPartitioner = new BlockingCollectionPartitioner<TransferPath>(BlockingCollection, token);
                    // Signaled only after PreExecute has succeeded; if PreExecute throws, the
                    // finally block sends the signal instead.
                    SignalStartJob();
                    // A path exception is rethrown from the body, and Parallel.ForEach wraps it in
                    // an AggregateException that reaches the outer catch below. Cancellation of
                    // the options token surfaces as OperationCanceledException.
                    var result = Parallel.ForEach(collectionPartitioner,
                        new ParallelOptions {CancellationToken = token, MaxDegreeOfParallelism = configuration.MaxJobParallelism},
                        (path, state) =>
                        {
                            if (state.ShouldExitCurrentIteration)
                            {
                                return;
                            }
                            if (token.IsCancellationRequested)
                            {
                                // Stop prevents new iterations from starting, but this iteration
                                // still runs; the canceled token is passed to Execute.
                                state.Stop();
                            }
                            var pathResult = new TransferPathResult
                            {
                                Path = path,
                                Status = TransferPathStatus.Started,
                                StartTime = DateTime.Now
                            };
                            // On a retry the stored record for this path is found and updated;
                            // otherwise a new Started record is saved before Execute runs.
                            var jobTransferPath = jobService.GetJobTransferPath(pathResult.Path);
                            if (jobTransferPath == null)
                            {
                                jobTransferPath = new JobTransferPath {Path = path, Status = TransferPathStatus.Started};
                                jobService.Save(jobTransferPath);
                            }
                            try
                            {
                                pathResult = command.Execute(path, token);
                                UpdateJobTransferPath(jobTransferPath, pathResult);
                                // Every iteration writes this shared variable, so it ends up
                                // holding the end time recorded by whichever path wrote it last.
                                jobCompleteTimestamp = pathResult.EndTime;
                            }
                            catch (OperationCanceledException)
                            {
                                pathResult.Status = TransferPathStatus.Canceled;
                                pathResult.EndTime = DateTime.Now;
                                UpdateJobTransferPath(jobTransferPath, pathResult);
                                // Each failure handler first records the path's final status and
                                // end time through UpdateJobTransferPath and then rethrows, so the
                                // whole job ends with an error status.
                                throw;
                            }
                            catch (AggregateException aex)
                            {
                                pathResult.Status = TransferPathStatus.Failed;
                                pathResult.EndTime = DateTime.Now;
                                UpdateJobTransferPath(jobTransferPath, pathResult);
                                log.LogTransferError(aex, request, "Failed to transfer the '{SourcePath}' file.", path.SourcePath);
                                // Rethrows a flattened copy of the aggregate; the outer handler
                                // flattens it again and inspects its first inner exception.
                                throw aex.Flatten();
                            }
                            catch (TransferException tex)
                            {
                                jobCompleteTimestamp = DateTime.Now;
                                // For example, a TransferException with Fatal set marks the path
                                // Fatal; any other exception type marks it Failed.
                                pathResult.Status = tex.Fatal ? TransferPathStatus.Fatal : TransferPathStatus.Failed;
                                pathResult.EndTime = jobCompleteTimestamp;
                                UpdateJobTransferPath(jobTransferPath, pathResult);
                                log.LogTransferError(tex, request, "Failed to transfer the '{SourcePath}' file.", path.SourcePath);
                                throw;
                            }
                            catch (Exception ex)
                            {
                                jobCompleteTimestamp = DateTime.Now;
                                pathResult.Status = TransferPathStatus.Failed;
                                pathResult.EndTime = jobCompleteTimestamp;
                                UpdateJobTransferPath(jobTransferPath, pathResult);
                                log.LogTransferError(ex, request, "Failed to transfer the '{SourcePath}' file.", path.SourcePath);
                                throw;
                            }
                        });
                    log.LogTransferInformation(request, "Transfer Engine - ParallelResult - IsCompleted={IsCompleted}.",
                        result.IsCompleted);
                    // Stays null when no path finished, for example with an empty queue, so the
                    // job end time falls back to now.
                    if (!jobCompleteTimestamp.HasValue)
                    {
                        jobCompleteTimestamp = DateTime.Now;
                    }
                    jobService.Statistics.EndTime = jobCompleteTimestamp;
                    command.PostExecute(token);
                    // On success the job status comes from the job service's saved per-path
                    // results, not from the loop result.
                    SetStatus();
                    log.LogTransferInformation(request, "Transfer Engine - Successfully executed all commands.");
                }
                catch (OperationCanceledException)
                {
                    jobService.Statistics.EndTime = DateTime.Now;
                    Status = TransferStatus.Canceled;
                    log.LogTransferInformation(request, "The job has been canceled.");
                }
                catch (AggregateException aex)
                {
                    jobService.Statistics.EndTime = DateTime.Now;
                    AggregateException flattenedException = aex.Flatten();
                    // Only an inner exception whose exact type is TransferException is matched
                    // here; a subclass of TransferException fails this test and yields Failed. For
                    // example, a flattened aggregate whose first inner exception is a
                    // TransferException with Fatal true gives Status Fatal.
                    if ((flattenedException.InnerException != null) && (flattenedException.InnerException.GetType() == typeof (TransferException)))
                    {
                        var transferException = (TransferException) flattenedException.InnerException;
                        Status = transferException.Fatal ? TransferStatus.Fatal : TransferStatus.Failed;
                    }
                    else
                    {
                        Status = TransferStatus.Failed;
                    }
                    jobService.Statistics.JobError = true;
                    // Uses the first inner exception's message when there is one, otherwise the
                    // aggregate's own message.
                    jobService.Statistics.JobErrorMessage = flattenedException.InnerException?.Message ?? flattenedException.Message;
                    log.LogTransferError(aex, request, "Transfer Engine - Failed to execute all commands.");
                }
                catch (TransferException tex)
                {
                    jobService.Statistics.EndTime = DateTime.Now;
                    Status = tex.Fatal ? TransferStatus.Fatal : TransferStatus.Failed;
                    jobService.Statistics.JobError = true;
                    jobService.Statistics.JobErrorMessage = tex.Message;
                    log.LogTransferError(tex, request, "Transfer Engine - Failed to execute all commands.");
                }
                catch (Exception ex)
                {
                    jobService.Statistics.EndTime = DateTime.Now;
                    Status = TransferStatus.Failed;
                    jobService.Statistics.JobError = true;
                    jobService.Statistics.JobErrorMessage = ex.Message;
                    log.LogTransferError(ex, request, "Transfer Engine - Failed to execute all commands.");
                    // Non-fatal exceptions are absorbed so the job ends as Failed. Fatal ones, as
                    // decided by ExceptionHelper, propagate out of the background task after the
                    // finally block has run.
                    if (ExceptionHelper.IsFatalException(ex))
                    {
                        throw;
                    }
                }
                finally
                {
                    // Runs on every exit path so that IsRunning is cleared and both waiting
                    // threads are released, even when the job fails before the loop starts.
                    IsRunning = false;
                    log.LogTransferInformation(request, "Transfer Engine - The engine has terminated.");

                    // prevent the calling thread from blocking
                    SignalStartJob();
                    // release possible clients blocking on Stop
                    SignalStopJob();
                    SignalStopJob();   
                }
            });

            // Blocks the caller until the start handle is set, the token is canceled or the
            // timeout elapses. The wait result is not checked, so Start returns in all three
            // cases.
            WaitStartJob(token, timeout);
        }

        /// <summary>
        /// Stop the transfer engine.
        /// </summary>
        /// <param name="token">The cancellation token for canceling.</param>
        /// <param name="timeout">The cancellation timeout.</param>
        public void Stop(CancellationToken token, TimeSpan timeout)
        {
            try
            {
                // Once adding is complete, the collection can be drained to its end, which allows
                // the parallel loop and the background task to finish.
                BlockingCollection.CompleteAdding();
                // Like Start, this returns on the stop handle, cancellation or timeout without
                // telling which one occurred.
                WaitStopJob(token, timeout);
            }
            finally
            {
                IsRunning = false;
                if (token.IsCancellationRequested)
                {
                    // A canceled token always leaves the status Canceled, overwriting whatever
                    // status the background task set.
                    Status = TransferStatus.Canceled;
                }
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void DisposeBlockingCollection()
        {
            lock (SyncRoot)
            {
                // The getter creates a new collection if the field is already null, so the
                // disposal here is always safe to repeat; the field is then nulled so the next
                // access builds a fresh queue.
                BlockingCollection.Dispose();
                BlockingCollection = null;
            }
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing after the first.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                DisposeBlockingCollection();
                startJobWaitHandle.Dispose();
                stopJobWaitHandle.Dispose();
            }
            disposed = true;
        }

        private void SetStatus()
        {
            // Delegates to the job service, which derives the overall status from the stored
            // per-path results.
            Status = jobService.CalculateTransferStatus();
        }

        /// <summary>
        /// Called once for each path outcome. It copies the result into the stored record, updates
        /// the shared statistics for that status, counts a retry when the checker treats the status
        /// as retryable, and then saves the record.
        /// </summary>
        private void UpdateJobTransferPath(JobTransferPath jobTransferPath, TransferPathResult result)
        {
            jobTransferPath.BytesTransferred = result.BytesTransferred;
            jobTransferPath.Checksum = result.Checksum;
            jobTransferPath.EndTime = result.EndTime;
            jobTransferPath.StartTime = result.StartTime;
            jobTransferPath.Status = result.Status;
            // A new calculator is created on every call; it only applies the given status to the
            // shared statistics object.
            var calc = new TransferStatisticsCalculator();
            calc.Update(jobService.Statistics, result.Status);
            if (pathStatusChecker.IsRetrayable(result.Status))
            {
                jobTransferPath.RetryCount++;
            }
            jobService.Save(jobTransferPath);
        }

        private void SignalStartJob()
        {
            lock (SyncRoot)
            {
                // Once the engine is marked disposed, the handles are no longer set, which also
                // covers signals sent from the background task's finally block.
                if (disposed)
                {
                    return;
                }
                startJobWaitHandle.Set();
                log.LogTransferInformation(request, "Set the transfer engine start wait handle.");
            }
        }

        private void SignalStopJob()
        {
            lock (SyncRoot)
            {
                if (disposed)
                {
                    return;
                }
                stopJobWaitHandle.Set();
                log.LogTransferInformation(request, "Set the transfer engine stop wait handle.");
            }
        }

        private void WaitStartJob(CancellationToken token, TimeSpan timeout)
        {
            if (StartJobWaited)
            {
                return;
            }
            log.LogTransferInformation(request, "Waiting for the transfer engine start job wait handle.");
            // WaitAny with a timeout returns the index of the signaled handle or WaitTimeout;
            // either way the flag below is set, so later calls do not wait again.
            WaitHandle.WaitAny(new[] {token.WaitHandle, startJobWaitHandle}, timeout);
            StartJobWaited = true;
            log.LogTransferInformation(request, "Received the transfer engine start job wait handle.");
        }

        private void WaitStopJob(CancellationToken token, TimeSpan timeout)
        {
            if (StopJobWaited)
            {
                return;
            }
            log.LogTransferInformation(request, "Waiting for the transfer engine stop job wait handle.");
            // Same pattern as WaitStartJob, but waits on the stop handle, which only the
            // background task's finally block sets.
            WaitHandle.WaitAny(new[] {token.WaitHandle, stopJobWaitHandle}, timeout);
            StopJobWaited = true;
            log.LogTransferInformation(request, "Received the transfer engine stop job wait handle.");
        }
        #endregion
    }
}
