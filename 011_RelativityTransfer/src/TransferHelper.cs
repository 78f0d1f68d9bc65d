using System;
using System.IO;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
    /// <summary>
    /// Includes methods for commonly shared transfer logic.
    /// </summary>
    internal static class TransferHelper
    {
        #region Constants

        private const string RelativityTransferFolder = "Relativity-Transfer";

        #endregion

        #region Methods

        /// <summary>
        /// Calculates the progress percentage of the file transfer.
        /// </summary>
        /// <param name="totalSourcePaths">The total amount of source paths that were transferred.</param>
        /// <param name="totalTransferredFiles">The total amount of files that were transferred with the success status.</param>
        /// <param name="totalFailedFiles">The total amount of files that were transferred with the failed status.</param>
        /// <returns>The percent complete.</returns>
        public static double CalculateFileLevelProgress(long totalSourcePaths, long totalTransferredFiles, long totalFailedFiles)
        {
            // No progress is reported until at least one file succeeds, even if failures have
            // occurred.
            if ((totalTransferredFiles > 0) && (totalSourcePaths > 0))
            {
                // Failed files count as done. Example: 100 paths, 30 transferred, 10 failed gives
                // 40; the result is capped at 100.
                return Math.Min(((totalTransferredFiles + (double)totalFailedFiles) / totalSourcePaths) * 100, 100);
            }
            return 0;
        }

        /// <summary>
        /// Calculates the progress percentage of the file transfer.
        /// </summary>
        /// <param name="totalSourceBytes">The total amount of source file bytes.</param>
        /// <param name="totalTransferredBytes">The total amount of transferred file bytes.</param>
        /// <returns>The percent complete.</returns>
        public static double CalculateByteLevelProgress(long totalSourceBytes, long totalTransferredBytes)
        {
            if ((totalTransferredBytes > 0) && (totalSourceBytes > 0))
            {
                // Example: 512 of 2048 bytes gives 25; transfers larger than the source total are
                // capped at 100.
                return Math.Min((totalTransferredBytes / (double)totalSourceBytes) * 100, 100);
            }
            return 0;
        }

        /// <summary>
        /// Calculates the transfer rate in megabit/second.
        /// </summary>
        /// <param name="totalTransferredBytes">The total amount of transferred bytes.</param>
        /// <param name="totalSeconds">The total amount of seconds.</param>
        /// <returns>The transfer rate in mbps.</returns>
        public static double CalculateTransferRateMbps(long totalTransferredBytes, double totalSeconds)
        {
            // Zero or negative elapsed time returns 0 instead of dividing by it.
            if (totalSeconds <= 0)
            {
                return 0;
            }
            const double conversion = 1024.0 * 1024.0;
            // Uses 1024*1024 bits per megabit. Example: 10,485,760 bytes in 8 seconds is
            // 83,886,080 bits, 80 Mb, so 10.
            return ((totalTransferredBytes * 8.0) / conversion) / totalSeconds;
        }

        /// <summary>
        /// Creates a temp directory used for transfer operations.
        /// </summary>
        /// <returns>The temp folder.</returns>
        public static string CreateAppDataRootDirectory()
        {
            // A fixed folder under the user's temp path, shared by every run of this process user.
            string tempFolder = Path.Combine(Path.GetTempPath(), RelativityTransferFolder);
            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }
            return tempFolder;
        }

        /// <summary>
        /// Creates the directory used for transfer logs.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="fileSystemService">The file system service.</param>
        /// <param name="transferLogDirectory">The log directory.</param>
        /// <param name="logFolder">The log folder.</param>
        /// <returns>The log folder.</returns>
        public static string CreateTransferLogDirectory(ITransferLog log, IFileSystemService fileSystemService, string transferLogDirectory, string logFolder)
        {
            try
            {
                // Expansion runs before the blank check, so a value that expands to whitespace
                // also falls back to the temp folder.
                transferLogDirectory = Environment.ExpandEnvironmentVariables(transferLogDirectory);
                if (string.IsNullOrWhiteSpace(transferLogDirectory))
                {
                    transferLogDirectory = CreateAppDataRootDirectory();
                }
                transferLogDirectory = fileSystemService.Combine(transferLogDirectory, logFolder);
                // An empty combined path skips creation and is returned as is.
                if (!string.IsNullOrEmpty(transferLogDirectory) && !fileSystemService.DirectoryExists(transferLogDirectory))
                {
                    fileSystemService.CreateDirectory(transferLogDirectory);
                }
                return transferLogDirectory;
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.IsFatalException(ex))
                {
                    throw;
                }
                log.LogError(ex, "Failed to create the transfer log directory.");
                // Non-fatal failures are logged and return an empty string instead of throwing, so
                // callers must handle the empty result.
                return string.Empty;
            }
        }

        /// <summary>
        /// Calculate the total number of chunks given the total request bytes and chunk size.
        /// </summary>
        /// <param name="totalRequestBytes">
        /// The total request bytes
        /// </param>
        /// <param name="chunkSize">
        /// The chunk size.
        /// </param>
        /// <returns>
        /// The total number of chunks.
        /// </returns>
        public static int CalculateTotalChunks(long totalRequestBytes, long chunkSize)
        {
            // Zero bytes or a zero chunk size both count as one chunk, which also avoids dividing
            // by zero.
            if ((totalRequestBytes == 0L) || (chunkSize == 0L))
            {
                return 1;
            }
            // Rounds up and caps at int.MaxValue. Example: 10,000 bytes in 4,096-byte chunks is
            // 2.44, so 3 chunks.
            return Convert.ToInt32(Math.Min(Convert.ToInt64(Math.Ceiling(totalRequestBytes / (double)chunkSize)), int.MaxValue));
        }

        #endregion
    }
}
