/*
 * Builds statistics totals in one pass over every job path in the repository, and carries nothing
 * between calls. Each non-directory path adds its requested bytes and one requested file, and
 * every path adds its transferred bytes. Directories count only as directories, and files are
 * tallied by status, successful ones included.
 */
namespace Relativity.Transfer.Job
{
    /// <inheritdoc />
    internal class StatisticsTotalsCalculator : IStatisticsTotalsCalculator
    {
        #region Fields

        private readonly IJobTransferPathRepository jobTransferPathRepository;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticsTotalsCalculator" /> class.
        /// </summary>
        /// <param name="jobTransferPathRepository">The repository for storing job transfer paths.</param>
        public StatisticsTotalsCalculator(IJobTransferPathRepository jobTransferPathRepository)
        {
            this.jobTransferPathRepository = jobTransferPathRepository;
        }

        #endregion //Constructors

        #region Methods

        /// <inheritdoc />
        public IStatisticsTotals Calculate()
        {
            var totals = new StatisticsTotals();
            // Totals are rebuilt from scratch on each call, so the cost grows with the number of
            // stored paths.
            foreach (JobTransferPath jobPath in this.jobTransferPathRepository.SelectAll())
            {
                if (jobPath.Path.PathAttributes.HasFlag(TransferPathAttributes.Directory) == false)
                {
                    totals.TotalRequestBytes += jobPath.Path.Bytes;
                    totals.TotalRequestFiles++;
                }

                // Transferred bytes are summed for directories too, so a directory's bytes count
                // toward the transferred total but not the requested one.
                totals.TotalTransferredBytes += jobPath.BytesTransferred;

                if (jobPath.Path.PathAttributes.HasFlag(TransferPathAttributes.Directory))
                {
                    totals.TotalRequestDirectories++;
                    continue;
                }

                // Each file lands in at most one status counter, and None and Started are not
                // counted. For example, files that are Successful, Failed and Started give three
                // requested, one transferred and one failed.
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
                    case TransferPathStatus.Successful:
                        totals.TotalTransferredFiles++;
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
