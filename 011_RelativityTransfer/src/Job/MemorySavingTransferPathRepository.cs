/*
 * Wraps a transfer path repository so that deleting a successful job path removes it from the
 * inner store while still counting it. Count adds that count back, so it covers removed successes
 * as well as held paths. Deleting a job path with any other status does nothing. Upsert,
 * SelectAll, SelectByKey, Clear and Delete by TransferPath pass straight through.
 */
namespace Relativity.Transfer.Job
{
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Encapsulates the details about the persistence of a transfer path when memory saving is enabled.
    /// </summary>
    internal class MemorySavingTransferPathRepository : ITransferPathRepository
    {
        #region Fields

        private readonly ITransferPathRepository transferPathRepository;
        /// <summary>
        /// Totals for paths removed through Delete(JobTransferPath). They are updated with
        /// Interlocked, and Clear does not reset them.
        /// </summary>
        private long successfullyTransferredBytes;
        private long successfullyTransferredFiles;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MemorySavingTransferPathRepository" /> class.
        /// </summary>
        /// <param name="transferPathRepository">The repository for storing job transfer paths.</param>
        public MemorySavingTransferPathRepository(ITransferPathRepository transferPathRepository)
        {
            this.transferPathRepository = transferPathRepository;
        }

        #endregion //Constructors

        #region Properties

        /// <inheritdoc />
        public long Count => this.transferPathRepository.Count + Interlocked.Read(ref this.successfullyTransferredFiles);

        #endregion //Properties

        #region Methods

        /// <inheritdoc />
        public void Clear()
        {
            this.transferPathRepository.Clear();
        }

        /// <inheritdoc />
        public void Delete(TransferPath path)
        {
            this.transferPathRepository.Delete(path);
        }

        /// <inheritdoc />
        public void Delete(JobTransferPath jobPath)
        {
            // Job paths that are not successful are left in place, so such a path stays listed
            // after this call.
            if (jobPath.Status != TransferPathStatus.Successful)
            {
                return;
            }

            // Removes the path from the inner store by its TransferPath before the path is
            // counted.
            this.transferPathRepository.Delete(jobPath.Path);
            // Adds the requested size Path.Bytes, not the bytes actually transferred.
            Interlocked.Add(ref this.successfullyTransferredBytes, jobPath.Path.Bytes);
            Interlocked.Increment(ref this.successfullyTransferredFiles);
        }

        /// <inheritdoc />
        public ICollection<TransferPath> SelectAll()
        {
            return this.transferPathRepository.SelectAll();
        }

        /// <inheritdoc />
        public TransferPath SelectByKey(string path)
        {
            return this.transferPathRepository.SelectByKey(path);
        }

        /// <inheritdoc />
        public void Upsert(TransferPath path)
        {
            this.transferPathRepository.Upsert(path);
        }

        #endregion //Methods
    }
}
