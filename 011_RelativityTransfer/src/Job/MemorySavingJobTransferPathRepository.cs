/*
 * Wraps a job transfer path repository so that a path is dropped from it once it succeeds, and
 * only running totals for it remain. Upsert stores the path and gives a first-time path a new
 * index. If the path is successful, Upsert then deletes it from the inner store and adds its bytes
 * and one file to the counters. Count adds the counted successes back, so it covers every path
 * seen, not only those still held. The counters are updated and read through Interlocked, and
 * every other call passes straight to the wrapped repository.
 */
namespace Relativity.Transfer.Job
{
    using System;
    using System.Threading;

    /// <summary>
    /// Encapsulates the details about the persistence of a transfer path for a job when memory saving is enabled.
    /// </summary>
    internal class MemorySavingJobTransferPathRepository : IMemorySavingJobTransferPathRepository
    {
        #region Fields

        /// <summary>
        /// The wrapped store that every read and write goes to.
        /// </summary>
        private readonly IJobTransferPathRepository jobTransferPathRepository;
        /// <summary>
        /// Totals for paths removed on success: bytes actually transferred, files, and the bytes
        /// each path requested. Clear leaves these totals alone.
        /// </summary>
        private long successfullyTransferredBytes;
        private long successfullyTransferredFiles;
        private long successfullyTransferredRequestedBytes;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MemorySavingJobTransferPathRepository" /> class.
        /// </summary>
        /// <param name="jobTransferPathRepository">The repository for storing job transfer paths.</param>
        public MemorySavingJobTransferPathRepository(IJobTransferPathRepository jobTransferPathRepository)
        {
            this.jobTransferPathRepository = jobTransferPathRepository;
        }

        #endregion //Constructors

        #region Properties

        /// <inheritdoc />
        public long SuccessfullyTransferredFiles => Interlocked.Read(ref this.successfullyTransferredFiles);

        /// <inheritdoc />
        public long SuccessfullyTransferredBytes => Interlocked.Read(ref this.successfullyTransferredBytes);

        /// <inheritdoc />
        public long SuccessfullyTransferredRequestedBytes => Interlocked.Read(ref this.successfullyTransferredRequestedBytes);

        /// <inheritdoc />
        public long Count => this.jobTransferPathRepository.Count + this.SuccessfullyTransferredFiles;

        #endregion //Properties

        #region Methods

        /// <inheritdoc />
        public void Clear()
        {
            this.jobTransferPathRepository.Clear();
        }

        /// <inheritdoc />
        public void Delete(JobTransferPath path)
        {
            this.jobTransferPathRepository.Delete(path);
        }

        /// <inheritdoc />
        public void Delete(TransferPath path)
        {
            this.jobTransferPathRepository.Delete(path);
        }

        /// <inheritdoc />
        public JobTransferPath SelectByKey(TransferPath path)
        {
            return this.jobTransferPathRepository.SelectByKey(path);
        }

        /// <inheritdoc />
        public JobTransferPath SelectByKey(string path)
        {
            return this.jobTransferPathRepository.SelectByKey(path);
        }

        /// <inheritdoc />
        public System.Collections.Generic.ICollection<JobTransferPath> SelectAll()
        {
            return this.jobTransferPathRepository.SelectAll();
        }

        /// <inheritdoc />
        public void Upsert(JobTransferPath path)
        {
            // Existence must be checked before the inner Upsert, because afterwards the path would
            // already be stored.
            var pathExist = this.Exists(path);
            this.jobTransferPathRepository.Upsert(path);
            if (pathExist == false)
            {
                // A new path takes Count, read after the inner insert, as its index. With 3 held
                // and 2 succeeded, the inner count becomes 4 and the index is 4 + 2 = 6.
                // Convert.ToInt32 throws OverflowException past int.MaxValue.
                path.Index = Convert.ToInt32(this.Count);
            }

            if (path.Status == TransferPathStatus.Successful)
            {
                // Successful paths leave the inner store and live on only as totals, so SelectAll
                // and SelectByKey no longer return them.
                this.jobTransferPathRepository.Delete(path);

                // BytesTransferred feeds the transferred total and Path.Bytes feeds the requested
                // total, so the two can differ for the same file.
                Interlocked.Add(ref this.successfullyTransferredBytes, path.BytesTransferred);
                Interlocked.Increment(ref this.successfullyTransferredFiles);
                Interlocked.Add(ref this.successfullyTransferredRequestedBytes, path.Path.Bytes);
            }
        }

        /// <inheritdoc />
        public bool Exists(JobTransferPath jobPath)
        {
            return this.jobTransferPathRepository.Exists(jobPath);
        }

        #endregion //Methods
    }
}
