namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Provides the results for calling the native <see cref="SerializePaths"/>.
	/// </summary>
	public sealed class SerializedPathsResult
	{
		/// <summary>
		/// Builds a summary over all batches; the input sequences are copied into new lists, so
		/// later changes to the caller's collections do not show here.
		/// </summary>
		public SerializedPathsResult(IEnumerable<string> searchPaths, IEnumerable<SerializedBatch> batches, IEnumerable<ErrorPath> errorPaths, bool localPaths, TimeSpan elapsed)
		{
			if (searchPaths == null)
			{
				throw new ArgumentNullException("searchPaths");
			}

			if (batches == null)
			{
				throw new ArgumentNullException("batches");
			}

			if (errorPaths == null)
			{
				throw new ArgumentNullException("errorPaths");
			}

			SearchPaths = new List<string>(searchPaths);
			Elapsed = elapsed;
			ErrorPaths = new List<ErrorPath>(errorPaths);

			// Materialized once so that counting, sorting and the sums below all see the same
			// items, even if the source is a lazy query.
			List<SerializedBatch> batchList = batches.ToList();
			LocalPaths = localPaths;
			// Batches are exposed in ascending batch number order no matter how the caller
			// supplied them.
			Batches = batchList.OrderBy(x => x.BatchNumber).ToList();
			foreach (SerializedBatch batch in Batches)
			{
				// Every batch is stamped with the total count, so a batch can report its position,
				// e.g. batch 2 of 5.
				batch.TotalBatchCount = batchList.Count;
			}

			// Min and Max throw on an empty sequence, so with no batches all totals and id bounds
			// stay at zero.
			if (batchList.Count > 0)
			{
				TotalByteCount = batchList.Sum(x => x.TotalByteCount);
				TotalDirectoryCount = batchList.Sum(x => x.TotalDirectoryCount);
				TotalFileCount = batchList.Sum(x => x.TotalFileCount);
				// The id range spans every batch; batches holding ids 1-100 and 101-250 give 1 and
				// 250.
				MinSourcePathId = batchList.Min(x => x.MinSourcePathId);
				MaxSoucePathId = batchList.Max(x => x.MaxSourcePathId);
			}
		}

		/// <summary>
		/// Gets a collection of <see cref="SerializedBatch"/> objects supplied by the unmanaged caller.
		/// </summary>
		public IList<SerializedBatch> Batches { get; }

		/// <summary>
		///  Flag indicating the client passed in local paths.
		/// </summary>
		public bool LocalPaths { get; }

		/// <summary>
		/// Gets a <see cref="TimeSpan"/> representing the time it took to serialize the paths.
		/// </summary>
		public TimeSpan Elapsed { get; }

		/// <summary>
		/// Gets a collection of <see cref="ErrorPath"/> objects supplied by the unmanaged caller.
		/// </summary>
		public IEnumerable<ErrorPath> ErrorPaths { get; }

		/// <summary>
		/// Gets the minimum Id value of the serialized batches.
		/// </summary>
		public long MinSourcePathId { get; set; }

		/// <summary>
		/// Gets the maximum Id value of the serialized batches.
		/// </summary>
		public long MaxSoucePathId { get; set; }

		/// <summary>
		/// Gets the original search paths provided to <see cref="SerializePaths"/>.
		/// </summary>
		public IEnumerable<string> SearchPaths { get; }

		/// <summary>
		/// Gets the rate of searching in files per second.
		/// </summary>
		public double SearchRateFps => PathEnumeratorHelper.CalculateSearchRateFps(TotalFileCount, Elapsed.TotalSeconds);

		/// <summary>
		/// Gets a long representing the total number of bytes for all batches.
		/// </summary>
		public long TotalByteCount { get; }

		/// <summary>
		/// Gets a long representing the total number of directories for all batches.
		/// </summary>
		public long TotalDirectoryCount { get; internal set; }

		/// <summary>
		/// Gets a long representing the total number of files for all batches.
		/// </summary>
		public long TotalFileCount { get; }
	}
}
