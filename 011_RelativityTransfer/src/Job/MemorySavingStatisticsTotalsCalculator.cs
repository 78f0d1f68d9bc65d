/*
 * Builds statistics totals for the memory-saving repository. It first seeds the totals from the
 * repository's counters for successful paths, which the repository no longer holds. It then adds
 * each held path: non-directory paths add their requested bytes and one requested file, every path
 * adds its transferred bytes, and files are tallied by status.
 */
namespace Relativity.Transfer.Job
{
    /// <inheritdoc />
    internal class MemorySavingStatisticsTotalsCalculator : IStatisticsTotalsCalculator
    {
        #region Fields

        private readonly IMemorySavingJobTransferPathRepository jobTransferPathRepository;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MemorySavingStatisticsTotalsCalculator" /> class.
        /// </summary>
        /// <param name="jobTransferPathRepository">The repository for storing job transfer paths.</param>
        public MemorySavingStatisticsTotalsCalculator(IMemorySavingJobTransferPathRepository jobTransferPathRepository)
        {
            this.jobTransferPathRepository = jobTransferPathRepository;
        }

        #endregion //Constructors

        #region Methods

        /// <inheritdoc />
        public IStatisticsTotals Calculate()
        {
            // A successful file counts both as requested and as transferred. The requested and
            // transferred byte totals come from the two separate byte counters.
            var totals = new StatisticsTotals
            {
                TotalRequestBytes = this.jobTransferPathRepository.SuccessfullyTransferredRequestedBytes,
                TotalRequestFiles = this.jobTransferPathRepository.SuccessfullyTransferredFiles,
                TotalTransferredBytes = this.jobTransferPathRepository.SuccessfullyTransferredBytes,
                TotalTransferredFiles = this.jobTransferPathRepository.SuccessfullyTransferredFiles
            };

            // Held paths add on top of the seeded totals. Successful has no case below because
            // upserting a successful path removes it from the held set.
            foreach (JobTransferPath jobPath in this.jobTransferPathRepository.SelectAll())
            {
                if (jobPath.Path.PathAttributes.HasFlag(TransferPathAttributes.Directory) == false)
                {
                    totals.TotalRequestBytes += jobPath.Path.Bytes;
                    totals.TotalRequestFiles++;
                }

                totals.TotalTransferredBytes += jobPath.BytesTransferred;

                // Directories still added their transferred bytes above, but after that they are
                // tallied only as directories and never by status.
                if (jobPath.Path.PathAttributes.HasFlag(TransferPathAttributes.Directory))
                {
                    totals.TotalRequestDirectories++;
                    continue;
                }

                // Statuses without a case here, such as None, Started or Successful, change no
                // counter.
                switch (jobPath.Status)
                {
                    case TransferPathStatus.Failed:
                        totals.TotalFailedFiles++;
                        break;
                    case TransferPathStatus.Fatal:
                        totals.TotalFatalErrors++;
                        break;
                    case TransferPathStatus.Skipped:
                        totals.TotalSkippedFiles++;
                        break;
                    case TransferPathStatus.FileNotFound:
                        totals.TotalFilesNotFound++;
                        break;
                    case TransferPathStatus.PermissionsError:
                        totals.TotalFilePermissionErrors++;
                        break;
                    case TransferPathStatus.BadPathError:
                        totals.TotalBadPathErrors++;
                        break;
                }
            }

            return totals;
        }

        #endregion //Methods
    }
}
