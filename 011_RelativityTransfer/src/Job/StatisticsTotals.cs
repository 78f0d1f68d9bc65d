/*
 * Holds the counters built by the totals calculators, one settable long per total, and derives
 * whether any directory was requested.
 */
namespace Relativity.Transfer.Job
{
    /// <summary>
    /// HasDirectories is true once at least one directory path has been counted.
    /// StatisticsCalculator uses it to choose which start time to keep.
    /// </summary>
    internal class StatisticsTotals : IStatisticsTotals
    {
        /// <inheritdoc />
        public long TotalRequestBytes { get; set; }

        /// <inheritdoc />
        public long TotalRequestFiles { get; set; }

        /// <inheritdoc />
        public long TotalRequestDirectories { get; set; }

        /// <inheritdoc />
        public long TotalSkippedFiles { get; set; }

        /// <inheritdoc />
        public long TotalTransferredBytes { get; set; }

        /// <inheritdoc />
        public long TotalTransferredFiles { get; set; }

        /// <inheritdoc />
        public long TotalFilesNotFound { get; set; }

        /// <inheritdoc />
        public long TotalFilePermissionErrors { get; set; }

        /// <inheritdoc />
        public long TotalBadPathErrors { get; set; }

        /// <inheritdoc />
        public long TotalFailedFiles { get; set; }

        /// <inheritdoc />
        public long TotalFatalErrors { get; set; }

        /// <inheritdoc />
        public bool HasDirectories => TotalRequestDirectories > 0;
    }
}
