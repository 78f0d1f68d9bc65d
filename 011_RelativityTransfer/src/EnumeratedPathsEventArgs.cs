namespace Relativity.Transfer
{
    using System;

    /// <summary>
    /// Provides data for the <see cref="EnumeratedPathsTransferContext.EnumeratedPaths"/> event.
    /// </summary>
    public class EnumeratedPathsEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EnumeratedPathsEventArgs"/> class.
        /// </summary>
        /// <param name="directories">
        /// The total number of directories.
        /// </param>
        /// <param name="bytes">
        /// The total data size in bytes.
        /// </param>
        /// <param name="files">
        /// The total number of files.
        /// </param>
        /// <param name="pathErrors">
        /// The total number of path errors.
        /// </param>
        /// <param name="searchRateFps">
        /// The rate that the transfer context is enumerating file and directory objects in frames per second.
        /// </param>
        public EnumeratedPathsEventArgs(
            int directories,
            long bytes,
            long files,
            long pathErrors,
            double searchRateFps)
        {
            // Values are stored as given; nothing checks that they are non-negative or consistent.
            // Bytes, files and pathErrors are all long and passed by position, so swapped
            // arguments still compile. TotalDirectories is an int while the other counts are long.
            this.TotalBytes = bytes;
            this.TotalDirectories = directories;
            this.TotalFiles = files;
            this.TotalPathErrors = pathErrors;
            this.SearchRateFps = searchRateFps;
        }

        /// <summary>
        /// Gets the rate that the transfer context is enumerating file and directory objects in frames per second.
        /// </summary>
        public double SearchRateFps { get; }

        /// <summary>
        /// Gets the total number of paths that are inaccessible to the the transfer context.
        /// </summary>
        public long TotalPathErrors { get; }

        /// <summary>
        /// Gets the total data size in bytes.
        /// </summary>
        public long TotalBytes { get; }

        /// <summary>
        /// Gets the total number of directories.
        /// </summary>
        public int TotalDirectories { get; }

        /// <summary>
        /// Gets the total number of files.
        /// </summary>
        public long TotalFiles { get; }
    }
}
