using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Relativity.Transfer
{
    /// <summary>
    /// The i job transfer path repository.
    /// </summary>
    internal interface IJobTransferPathRepository
    {
        /// <summary>
        /// Gets the number of entries.
        /// </summary>
        long Count { get; }

        /// <summary>
        /// Clears the database file of all entries.
        /// </summary>
        void Clear();

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        void Delete(JobTransferPath path);

        /// <summary>
        /// Delete a record by using the target path as the key.
        /// </summary>
        /// <param name="path">
        /// The target path to use as the key for deleting the record.
        /// </param>
        void Delete(TransferPath path);

        /// <summary>
        /// Select a single record by using the target path as the key.
        /// </summary>
        /// <remarks>This will return <c>null</c> if no record is found.</remarks>
        /// <param name="path">
        /// The target path to use as the key.
        /// </param>
        /// <returns>
        /// The <see cref="JobTransferPath"/> found or <c>null</c> if nothing is found.
        /// </returns>
        JobTransferPath SelectByKey(TransferPath path);

        /// <summary>
        /// Select a single record by using the target path as the key.
        /// </summary>
        /// <remarks>This will return <c>null</c> if no record is found.</remarks>
        /// <param name="path">
        /// The target path to use as the key.
        /// </param>
        /// <returns>
        /// The <see cref="JobTransferPath"/> found or <c>null</c> if nothing is found.
        /// </returns>
        JobTransferPath SelectByKey(string path);

        /// <summary>
        /// Selects all records.
        /// </summary>
        /// <returns>Gets a list of all paths.</returns>
        ICollection<JobTransferPath> SelectAll();

        /// <summary>
        /// Insert or update the record as a single transaction.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        void Upsert(JobTransferPath path);

        /// <summary>
        /// Checks whether a record exists for the job path, matching how Upsert and Delete key
        /// records by path.
        /// </summary>
        bool Exists(JobTransferPath jobPath);
    }
}
