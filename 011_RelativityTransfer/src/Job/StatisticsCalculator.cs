/*
 * Builds running transfer statistics across a series of saved statistics snapshots. Save keeps a
 * snapshot and resets the interval baseline. Calculate copies the previous statistics, applies
 * fresh totals from the totals calculator and adds the saved transfer times. It then derives
 * progress, an average rate and an interval rate, and stores the new baseline for the next call.
 */
namespace Relativity.Transfer.Job
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;

    /// <inheritdoc />
    internal class StatisticsCalculator : IStatisticsCalculator
    {
        #region Fields

        /// <summary>
        /// Snapshots kept by Save. Their transfer times are summed into each Calculate, and one of
        /// them may supply the start time.
        /// </summary>
        private readonly ConcurrentBag<ITransferStatistics> savedStatistics;
        private readonly IStatisticsTotalsCalculator totalsCalculator;
        /// <summary>
        /// Baseline from the last Calculate, zeroed by Save. It is used to get the rate over the
        /// interval between two calculations.
        /// </summary>
        private long lastTotalTransferredBytes;
        private double lastTransferTimeSeconds;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticsCalculator" /> class.
        /// </summary>
        /// <param name="totalsCalculator">The calculator used to calculate the totals.</param>
        public StatisticsCalculator(IStatisticsTotalsCalculator totalsCalculator)
        {
            this.totalsCalculator = totalsCalculator;
            this.savedStatistics = new ConcurrentBag<ITransferStatistics>();
        }

        #endregion //Constructors

        #region Properties

        /// <inheritdoc />
        public int Count => this.savedStatistics.Count;

        #endregion //Properties

        #region Methods

        /// <inheritdoc />
        public TransferStatistics Calculate(ITransferStatistics previousStatistics)
        {
            var statistics = new TransferStatistics(previousStatistics);
            var totals = this.totalsCalculator.Calculate();
            statistics.AssignTotals(totals);
            // Adds the saved snapshot times to the previous time. For example, saved snapshots of
            // 10 s and 20 s plus a previous 5 s give 35 s.
            statistics.TransferTimeSeconds = previousStatistics.TransferTimeSeconds + this.savedStatistics.Sum(x => x.TransferTimeSeconds);
            // With directories, the previous start time is kept. Otherwise an element of the bag
            // supplies it, or the previous statistics do when the bag is empty. ConcurrentBag
            // keeps no order, so which snapshot comes first is not fixed.
            statistics.StartTime = totals.HasDirectories ? previousStatistics.StartTime : (this.savedStatistics.FirstOrDefault() ?? previousStatistics).StartTime;
            statistics.Progress = CalculateProgress(statistics);
            statistics.AverageTransferRateMbps = TransferHelper.CalculateTransferRateMbps(statistics.TotalTransferredBytes, statistics.TransferTimeSeconds);
            statistics.TransferRateMbps = this.CalculateTransferRate(statistics);
            // The baseline must be stored after the rate is computed, because
            // CalculateTransferRate reads the old values.
            this.lastTransferTimeSeconds = statistics.TransferTimeSeconds;
            this.lastTotalTransferredBytes = statistics.TotalTransferredBytes;
            return statistics;
        }

        /// <inheritdoc />
        public void Save(ITransferStatistics statistics)
        {
            this.savedStatistics.Add(statistics);
            // Zeroing the baseline makes the next Calculate fall back to the average rate, because
            // the interval check needs a positive last byte total.
            this.lastTotalTransferredBytes = 0;
            this.lastTransferTimeSeconds = 0;
        }

        /// <inheritdoc />
        public void Clear()
        {
            // Empties the bag. The interval baseline is not reset here.
            while (this.savedStatistics.IsEmpty == false)
            {
                this.savedStatistics.TryTake(out var _);
            }
        }

        private static double CalculateProgress(ITransferStatistics statistics)
        {
            // Byte-level progress is used whenever any bytes were requested. File-level progress,
            // which also takes the failed file count, covers requests that total zero bytes.
            if (statistics.TotalRequestBytes > 0)
            {
                return TransferHelper.CalculateByteLevelProgress(statistics.TotalRequestBytes, statistics.TotalTransferredBytes);
            }

            return TransferHelper.CalculateFileLevelProgress(statistics.TotalRequestFiles, statistics.TotalTransferredFiles, statistics.TotalFailedFiles);
        }

        private double CalculateTransferRate(ITransferStatistics copy)
        {
            // For example, a last state of 100 MB at 10 s and a current one of 150 MB at 15 s give
            // the rate of 50 MB over 5 s. If the last bytes, the interval bytes or the interval
            // seconds is not positive, the overall average rate is returned instead.
            var intervalBytes = copy.TotalTransferredBytes - this.lastTotalTransferredBytes;
            var intervalSeconds = copy.TransferTimeSeconds - this.lastTransferTimeSeconds;

            return this.lastTotalTransferredBytes > 0 && intervalBytes > 0 && intervalSeconds > 0
                ? TransferHelper.CalculateTransferRateMbps(intervalBytes, intervalSeconds)
                : copy.AverageTransferRateMbps;
        }

        #endregion //Methods
    }
}
