/*
 * Keeps transfer paths in a concurrent dictionary keyed by a long that the key generator derives
 * from each path, so inserting the same path again replaces the stored entry instead of adding
 * another. A separate counter, changed with Interlocked calls, tracks how many entries exist.
 * Upsert raises it only for new keys, Delete lowers it only on an actual removal, and Clear resets
 * it to zero.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Relativity.Transfer
{
	internal class TransferPathRepository : ITransferPathRepository
	{
		/// <summary>
		/// Upsert, Delete and SelectByKey all find entries through this generator, so a path and
		/// its string form must give the same key to match.
		/// </summary>
		private readonly ITransferPathKeyGenerator primaryKeyGenerator;
		private long count;

		public TransferPathRepository()
			: this(new PrimaryKeyGenerator())
		{
		}

		private readonly ConcurrentDictionary<long, TransferPath> paths = new ConcurrentDictionary<long, TransferPath>();

		public TransferPathRepository(ITransferPathKeyGenerator primaryKeyGenerator)
		{
			if (primaryKeyGenerator == null)
				throw new ArgumentNullException(nameof(primaryKeyGenerator));
			this.primaryKeyGenerator = primaryKeyGenerator;
		}

		public long Count => Interlocked.Read(ref count);

		public void Clear()
		{
			this.paths.Clear();
			Interlocked.Exchange(ref count, 0);
		}

		public void Delete(TransferPath path)
		{
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			long generatedKey = primaryKeyGenerator.GetKey(path);
			if (paths.ContainsKey(generatedKey) && this.paths.TryRemove(generatedKey, out TransferPath removedPath))
			{
				// Deleting a path that is not stored leaves the count unchanged.
				Interlocked.Decrement(ref count);
			}
		}

		public void Delete(JobTransferPath jobPath)
		{
			if (jobPath == null)
				throw new ArgumentNullException(nameof(jobPath));

			Delete(jobPath.Path);
		}

		public ICollection<TransferPath> SelectAll()
		{
			return this.paths.Values;
		}

		public TransferPath SelectByKey(string path)
		{
			// An unknown path returns null rather than throwing.
			long generatedKey = primaryKeyGenerator.GetKey(path);
			return this.paths.TryGetValue(generatedKey, out TransferPath obj) ? obj : null;
		}

		public void Upsert(TransferPath path)
		{
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			bool exists = false;
			long generatedKey = primaryKeyGenerator.GetKey(path);
			// When the key exists, the update delegate replaces the stored path with the new
			// one. The exists flag is set only on that branch, so the count rises only when a new
			// key is added.
			paths.AddOrUpdate(generatedKey, path, (long i, TransferPath transferPath) =>
			{
				exists = true;
				return path;
			});

			if (!exists)
			{
				Interlocked.Increment(ref count);
			}
		}
	}
}
