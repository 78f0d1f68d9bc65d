namespace Relativity.Transfer.Job
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;

    /// <summary>
    /// Calculates the remaining time in ways that don't go against the laws of physics.
    /// </summary>
    internal class RemainingTimeCalculator
    {
        #region Fields

        /// <summary>
        /// StatisticsMaxSamples caps how many rate samples the average uses.
        /// </summary>
        private readonly IGlobalSettings globalSettings;
        private readonly ConcurrentQueue<double> transferRateMbpsSnapshots;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RemainingTimeCalculator" /> class.
        /// </summary>
        /// <param name="globalSettings">The global settings object.</param>
        public RemainingTimeCalculator(IGlobalSettings globalSettings)
        {
            this.globalSettings = globalSettings;
            this.transferRateMbpsSnapshots = new ConcurrentQueue<double>();
        }

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Uses an average over most recent samples to slow down noisy changes in remaining time that come from noisy transfer rate values.
        /// </summary>
        /// <param name="statistics">The statistics object.</param>
        /// <returns>Time span of the remaining time.</returns>
        public TimeSpan Calculate(ITransferStatistics statistics)
        {
            // The sample is queued before the guard, so early zero-rate samples still count in
            // later averages.
            this.Enqueue(statistics);

            // Unable to estimate the remaining time, or transfer hasn't started.
            if (statistics.TransferTimeSeconds <= 0 || statistics.TotalRequestBytes <= 0 ||
                statistics.TotalTransferredBytes <= 0)
            {
                // Zero means no estimate is possible, not that the transfer is finished.
                return TimeSpan.Zero;
            }

            // The guard above ensures this runs only once a sample has been queued, so Average
            // never sees an empty queue.
            var avgMbps = this.transferRateMbpsSnapshots.Average();

            // Convert Average Mbps to Byte/Second.
            var bps = ConvertMbpsToBps(avgMbps);

            // Divide the remaining bytes by the Average Bytes/Second rate to get the remaining time
            var remainingSeconds = (statistics.TotalRequestBytes - statistics.TotalTransferredBytes) / bps;

            // TransferRateBps is zero most likely owing to the transfer being on-going but no completed requests as of yet (e.g. uploading Small files)
            return bps > 0
                ? TimeSpan.FromSeconds(Math.Round(remainingSeconds))
                : TimeSpan.Zero;
        }

        /// <summary>
        /// Clears the internal data of the object.
        /// </summary>
        public void Clear()
        {
            while (this.transferRateMbpsSnapshots.IsEmpty == false)
            {
                this.transferRateMbpsSnapshots.TryDequeue(out var _);
            }
        }

        /// <summary>
        /// Converts Mbps to Bps.
        /// </summary>
        /// <param name="transferRateMbps">Mbps value to convert.</param>
        /// <returns>The Bps value.</returns>
        private static double ConvertMbpsToBps(double transferRateMbps)
        {
            // Megabits are divided by 8 to get megabytes, then multiplied by 1,048,576; for
            // example 8 Mbps gives 1,048,576 bytes per second.
            var rateMBps = transferRateMbps / 8;

            // Bytes to MB = 1,048,576
            return rateMBps * 1048576; // bytes per second
        }

        /// <summary>
        /// Enqueues entry to the queue, dequeuing if at maximum number of allowed elements.
        /// </summary>
        /// <param name="statistics">The statistics used to calculate transfer rate.</param>
        private void Enqueue(ITransferStatistics statistics)
        {
            // The queue holds at most StatisticsMaxSamples items, dropping the oldest; the check
            // and enqueue are separate steps, so concurrent callers may pass the cap briefly.
            if (this.transferRateMbpsSnapshots.Count == this.globalSettings.StatisticsMaxSamples)
            {
                this.transferRateMbpsSnapshots.TryDequeue(out var _);
            }

            this.transferRateMbpsSnapshots.Enqueue(statistics.TransferRateMbps);
        }

        #endregion //Methods
    }
}
