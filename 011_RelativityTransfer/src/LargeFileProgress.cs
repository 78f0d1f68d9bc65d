using System;

namespace Relativity.Transfer
{
    /// <summary>
    /// The wrapper for representing adapted progress updates without reporting too often. 
    /// </summary>
    public class LargeFileProgress : IProgress<LargeFileProgressEventArgs>
    {
        private readonly Action<LargeFileProgressEventArgs> handler;
        private DateTime timestamp;
        private JobTransferPath jobTransferPath;

        /// <summary>
        /// Gets the specified number of seconds as a progress interval.
        /// </summary>
        public double LargeFileProgressRateSeconds { get; }

        private DateTime Timestamp
        {
            get
            {
                if (this.jobTransferPath == null)
                {
                    return this.timestamp;
                }

                // With a path attached, the throttle time lives on the path: EndTime first, then
                // StartTime, then the local field.
                return this.jobTransferPath.EndTime ?? this.jobTransferPath.StartTime ?? this.timestamp;
            }

            set
            {
                if (this.jobTransferPath == null)
                {
                    this.timestamp = value;
                    return;
                }

                // Writing moves the path's EndTime, so each published report also updates that
                // path's end time.
                this.jobTransferPath.EndTime = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LargeFileProgress"/> class.
        /// </summary>
        /// <param name="handler">The handler that will process progress updates.</param>
        /// <param name="largeFileProgressRateSeconds">The specified number of seconds as a progress interval.</param>
        /// <param name="jobTransferPath">The transfer path transfer being reported on.</param>
        public LargeFileProgress(Action<LargeFileProgressEventArgs> handler, double largeFileProgressRateSeconds, JobTransferPath jobTransferPath)
            : this(handler, largeFileProgressRateSeconds)
        {
            this.jobTransferPath = jobTransferPath;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LargeFileProgress"/> class.
        /// </summary>
        /// <param name="handler">The handler that will process progress updates.</param>
        /// <param name="largeFileProgressRateSeconds">The specified number of seconds as a progress interval.</param>
        public LargeFileProgress(Action<LargeFileProgressEventArgs> handler, double largeFileProgressRateSeconds)
        {
            this.LargeFileProgressRateSeconds = largeFileProgressRateSeconds;
            this.handler = handler;
            // Starts the interval at construction, so the first time-based report waits a full
            // interval.
            this.Timestamp = DateTime.Now;
        }

        /// <inheritdoc />
        public void Report(LargeFileProgressEventArgs value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (this.ShouldPublishLargeFileProgress(value.TotalTransferredBytes, value.TotalBytes, value.ChunkNumber))
            {
                this.handler(value);
                // The timer restarts only after a report is published, so skipped reports do not
                // push the next one back.
                this.Timestamp = DateTime.Now;
            }
        }

        private bool ShouldPublishLargeFileProgress(long totalTransferredBytes, long totalBytes, int chunkNumber)
        {
            // Byte counts above the total and the first chunk are never published.
            if (totalTransferredBytes > totalBytes || chunkNumber <= 1)
            {
                return false;
            }

            // Completion is always published, whatever the time since the last report.
            if (totalTransferredBytes == totalBytes)
            {
                return true;
            }

            double timerElapsed = (DateTime.Now - this.Timestamp).TotalSeconds;
            // With a rate of 2 seconds, a report 1.5 s after the last one is dropped and one at
            // 2.0 s is published.
            return timerElapsed >= this.LargeFileProgressRateSeconds;
        }
    }
}
