using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Relativity.Transfer
{
	internal class JobTransferPathRepository : IJobTransferPathRepository
	{
		private readonly ITransferPathKeyGenerator primaryKeyGenerator;
		private readonly ITransferPathKeyGenerator alternateKeyGenerator;
		private long count;

		/// <summary>
		///     Given a primary key generator.
		/// </summary>
		/// <param name="primaryKeyGenerator"></param>
		public JobTransferPathRepository(ITransferPathKeyGenerator primaryKeyGenerator)
			: this(primaryKeyGenerator, null)
		{
		}

		// We want to enforce operations with source paths
		private readonly ConcurrentDictionary<long, JobTransferPath> jobPaths = new ConcurrentDictionary<long, JobTransferPath>();
		private readonly ConcurrentDictionary<long, long> alternateKeyMap = new ConcurrentDictionary<long, long>();

		/// <summary>
		///     Given a primary and alternate key generator.
		/// </summary>
		/// <param name="primaryKeyGenerator"></param>
		/// <param name="alternateKeyGenerator"></param>
		public JobTransferPathRepository(ITransferPathKeyGenerator primaryKeyGenerator,
			ITransferPathKeyGenerator alternateKeyGenerator)
		{
			if (primaryKeyGenerator == null)
			{
				throw new ArgumentNullException("primaryKeyGenerator");
			}

			this.primaryKeyGenerator = primaryKeyGenerator;
			this.alternateKeyGenerator = alternateKeyGenerator;
		}

		#region Properties

		public long Count
		{
			get { return Interlocked.Read(ref count); }
		}

		#endregion

		#region Implementation

		/// <summary>
		///     Clear all items.
		/// </summary>
		public void Clear()
		{
			// These three steps are not atomic together, so a concurrent Upsert can leave Count
			// out of step with the entries.
			jobPaths.Clear();
			alternateKeyMap.Clear();
			Interlocked.Exchange(ref count, 0);
		}

		/// <summary>
		///     Deletes the specified job path.
		/// </summary>
		/// <param name="path"></param>
		public void Delete(JobTransferPath path)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			Delete(path.Path);
		}

		/// <summary>
		///     Deletes the specified path.
		/// </summary>
		/// <param name="path"></param>
		public void Delete(TransferPath path)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			var key = primaryKeyGenerator.GetKey(path);

			if (jobPaths.ContainsKey(key))
			{
				Delete(key);
			}
			else if (alternateKeyGenerator != null)
			{
				long alternateKey = alternateKeyGenerator.GetKey(path);

				// The mapped primary key may already have been deleted, because Delete(long)
				// leaves alternateKeyMap entries in place. The ContainsKey check skips such stale
				// entries.
				if (alternateKeyMap.TryGetValue(alternateKey, out key) && jobPaths.ContainsKey(key))
				{
					Delete(key);
				}
			}
		}

		/// <summary>
		///     Select job transfer path by source path.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public JobTransferPath SelectByKey(TransferPath path)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			return SelectByKey(path.SourcePath);
		}

		/// <summary>
		///     Select job transfer path by key.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public JobTransferPath SelectByKey(string path)
		{
			var key = primaryKeyGenerator.GetKey(path);

			var result = SelectByPrimaryKey(key);

			if (result != null)
			{
				return result;
			}

			if (alternateKeyGenerator == null)
			{
				return null;
			}

			// The fallback lookup is tried only when the primary key misses, and it can still
			// return null if the mapped entry was removed.
			if (!alternateKeyMap.TryGetValue(alternateKeyGenerator.GetKey(path), out key))
			{
				return null;
			}

			return SelectByPrimaryKey(key);
		}

		/// <summary>
		///     Select all results
		/// </summary>
		/// <returns></returns>
		public ICollection<JobTransferPath> SelectAll()
		{
			// This returns a snapshot of the values, not a live view of the store.
			return jobPaths.Values;
		}

		/// <summary>
		///     Upsert a job transfer path.
		/// </summary>
		/// <param name="path"></param>
		public void Upsert(JobTransferPath path)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			var primaryKey = primaryKeyGenerator.GetKey(path.Path);

			var exists = false;

			// The update delegate keeps the stored instance and copies only Status onto it, so an
			// existing path keeps its Index. ConcurrentDictionary may run the delegate more than
			// once, which only sets exists to true again.
			jobPaths.AddOrUpdate(
				primaryKey,
				path,
				(i, jobTransferPath) =>
				{
					// We need to keep track of this detail since we'll want to ensure
					// the ID values between inserting and updating remain intact.
					exists = true;

					// We only want to replace the few updateable fields.
					jobTransferPath.Status = path.Status;

					return jobTransferPath;
				});

			if (!exists)
			{
				// Index is taken from Count before the increment, so the first new path gets 0.
				// Two concurrent inserts can read the same Count and get the same Index.
				path.Index = Convert.ToInt32(Count);

				Interlocked.Increment(ref count);
			}

			if (alternateKeyGenerator == null)
			{
				return;
			}

			// Add the fall back key map entry, keeping any existing mapping.
			alternateKeyMap.AddOrUpdate(
				alternateKeyGenerator.GetKey(path.Path),
				primaryKey,
				(i, alternateKey) => alternateKey);
		}

		public bool Exists(JobTransferPath jobPath)
		{
			return SelectByKey(jobPath.Path) != null;
		}

		#endregion

		private JobTransferPath SelectByPrimaryKey(long key)
		{
			JobTransferPath path;

			if (!jobPaths.TryGetValue(key, out path))
			{
				return null;
			}

			return path;
		}

		private void Delete(long key)
		{
			JobTransferPath path;

			// Count is decremented only when TryRemove succeeds, so deleting the same key twice,
			// or concurrently, lowers Count once.
			if (jobPaths.TryRemove(key, out path))
			{
				Interlocked.Decrement(ref count);
			}
		}
	}
}
