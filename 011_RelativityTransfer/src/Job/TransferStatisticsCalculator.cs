/*
 * Raises one counter on a statistics object, in place, according to the given path status.
 */
namespace Relativity.Transfer.Job
{
    /// <inheritdoc />
    internal class TransferStatisticsCalculator : ITransferStatisticsCalculator
    {
        /// <inheritdoc />
        public void Update(TransferStatistics statistics, TransferPathStatus pathStatus)
        {
            switch (pathStatus)
            {
                // Successful and Started have no case here and change no counter.
                case TransferPathStatus.Skipped:
                    statistics.TotalSkippedFiles++;
                    break;
                // None is counted as a file not found, the same counter that FileNotFound uses.
                case TransferPathStatus.None:
                    statistics.TotalFilesNotFound++;
                    break;
                case TransferPathStatus.Failed:
                    statistics.TotalFailedFiles++;
                    break;
                case TransferPathStatus.Fatal:
                    statistics.TotalFatalErrors++;
                    break;
                case TransferPathStatus.FileNotFound:
                    statistics.TotalFilesNotFound++;
                    break;
                case TransferPathStatus.PermissionsError:
                    statistics.TotalFilePermissionsErrors++;
                    break;
                case TransferPathStatus.BadPathError:
                    statistics.TotalBadPathErrors++;
                    break;
            }
        }
    }
}
