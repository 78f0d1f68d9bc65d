using System.Collections.Generic;
using System.Linq;
using System;

namespace Relativity.Transfer
{
    /// <summary>
    /// Represents the results of an enumerated paths operation.
    /// </summary>
    public class EnumeratedPathsResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EnumeratedPathsResult"/> class.
        /// </summary>
        /// <param name="searchPaths">The search paths that are successfully resolved to objects by the transfer client.</param>
        /// <param name="paths">The collection of transfer paths.</param>
        /// <param name="errorPaths">The collection of error paths.</param>
        /// <param name="totalDirectories">The total number of directories.</param>
        /// <param name="localPaths">The paths are files and directories that reside on the local machine.</param>
        /// <param name="elapsed">The elapsed time for the operation.</param>
        public EnumeratedPathsResult(
            IEnumerable<string> searchPaths,
            IEnumerable<TransferPath> paths,
            IEnumerable<ErrorPath> errorPaths,
            long totalDirectories,
            bool localPaths,
            TimeSpan elapsed)
        {
            // searchPaths and paths are required; errorPaths may be null.
            if (searchPaths == null)
            {
                throw new ArgumentNullException(nameof(searchPaths));
            }

            if (paths == null)
            {
                throw new ArgumentNullException(nameof(paths));
            }

            // Copied into a new list so later changes to the caller's sequence do not alter the
            // result.
            this.SearchPaths = new List<string>(searchPaths);
            this.Elapsed = elapsed;

            // A null errorPaths becomes an empty list, so ErrorPaths is never null.
            this.ErrorPaths = errorPaths != null ? new List<ErrorPath>(errorPaths) : new List<ErrorPath>();
            // Materialized once so Sum, Count and Paths all see the same snapshot, and a lazy
            // sequence is not enumerated repeatedly.
            List<TransferPath> transferPaths = paths.ToList();

            this.LocalPaths = localPaths;
            this.Paths = transferPaths;
            // Enumerable.Sum over long uses checked arithmetic, so byte totals beyond
            // long.MaxValue throw OverflowException.
            this.TotalByteCount = transferPaths.Sum(x => x.Bytes);
            // Taken from the caller rather than derived from paths, unlike the file count.
            this.TotalDirectoryCount = totalDirectories;
            // Counts every entry whose attributes include File, whatever other flags are set. For
            // example, two file entries and one directory entry give 2.
            this.TotalFileCount = transferPaths.Count(x => x.PathAttributes.HasFlag(TransferPathAttributes.File));
        }

        /// <summary>
        /// Gets a value indicating whether or not the paths are files and directories that have been enumerated
        /// from the local system.
        /// </summary>
        public bool LocalPaths { get; }

        /// <summary>
        /// Gets the elapsed time for the upload operation.
        /// </summary>
        public TimeSpan Elapsed { get; }

        /// <summary>
        /// Gets a collection of objects that represent the paths that could not be resolved during the enumeration process.
        /// </summary>
        public IEnumerable<ErrorPath> ErrorPaths { get; }

        /// <summary>
        /// Gets a collection of objects that represent the search paths, which are files, directories, and not to include the recursive
        /// contents of those directories.  An operation is considered as having completed successfully if the search path attribute
        /// is <see cref="TransferPathAttributes.Completed"/>
        /// </summary>
        public IEnumerable<TransferPath> Paths { get; }

        /// <summary>
        /// Gets the search paths that are successfully resolved to objects by the transfer client.
        /// </summary>
        public IEnumerable<string> SearchPaths { get; }

        /// <summary>
        /// Gets the rate that the transfer client searches for objects in frames per second.
        /// </summary>
        public double SearchRateFps => PathEnumeratorHelper.CalculateSearchRateFps(this.Paths.Count(), this.Elapsed.TotalSeconds);

        /// <summary>
        /// Gets the sum of the file sizes of all search paths and their recursive paths that were successfully enumerated in bytes.
        /// </summary>
        public long TotalByteCount { get; }

        /// <summary>
        /// Gets the count of directories that were successfully enumerated.
        /// </summary>
        public long TotalDirectoryCount { get; }

        /// <summary>
        /// Gets the count of files that were successfully enumerated.
        /// </summary>
        public long TotalFileCount { get; }
    }
}
