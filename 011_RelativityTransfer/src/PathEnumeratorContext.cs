/*
 * Holds the settings of a path search and raises its two events: PublishProgress turns totals from
 * a PathSearchStorage into a throttled PathsEnumerated event, and PublishSerializedPaths passes
 * each serialized batch on through PathsSerialized.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// What a path search looks for and where its paths go, with the events that report its progress.
	/// </summary>
	public sealed class PathEnumeratorContext
	{
		/// <summary>
		/// Progress that is not forced is published at most once in this period.
		/// </summary>
		private static readonly TimeSpan ProgressRate = TimeSpan.FromSeconds(1);

		private readonly object syncRoot = new object();
		private DateTime lastProgress = DateTime.MinValue;

		public PathEnumeratorContext()
		{
			this.Configuration = new ClientConfiguration();
			this.MaxDegreeOfDirectoryParallelism = Environment.ProcessorCount;
			this.MaxDegreeOfFileParallelism = Environment.ProcessorCount;
			this.Option = PathEnumeratorOption.AllDirectories;
			this.PreserveFolders = true;
			this.SearchPaths = new List<string>();
		}

		/// <summary>
		/// Each event starts with an empty handler, so raising it needs no null check even with no
		/// subscribers.
		/// </summary>
		public event EventHandler<EnumeratedPathsEventArgs> PathsEnumerated = (a, b) => { };

		public event EventHandler<SerializedPathsEventArgs> PathsSerialized = (a, b) => { };

		public ClientConfiguration Configuration { get; set; }

		public bool IsTargetPathUnix { get; set; }

		public int MaxDegreeOfDirectoryParallelism { get; set; }

		public int MaxDegreeOfFileParallelism { get; set; }

		public PathEnumeratorOption Option { get; set; }

		public bool PreserveFolders { get; set; }

		public IList<string> SearchPaths { get; set; }

		public bool SyncBatchTotals { get; set; }

		public string TargetPath { get; set; }

		public bool ValidateTotalFileCount { get; set; }

		internal void PublishProgress(bool force, IPathSearchStorage storage)
		{
			// Null or any storage other than PathSearchStorage publishes nothing, since the totals
			// are read from that class.
			PathSearchStorage searchStorage = storage as PathSearchStorage;
			lock (this.syncRoot)
			{
				DateTime now = DateTime.Now;
				// Unforced calls within a second of the last publish return; with the last at 10.0
				// s, a call at 10.4 s is dropped and one at 11.0 s publishes, and the initial
				// MinValue lets the first call through.
				if (searchStorage == null || (!force && now - this.lastProgress < ProgressRate))
				{
					return;
				}

				this.lastProgress = now;
			}

			// The lock covers only the check and update of lastProgress, so two threads cannot
			// both publish in one interval, while handlers run outside it.
			this.PathsEnumerated(
				this,
				new EnumeratedPathsEventArgs(
					searchStorage.TotalDirectories,
					searchStorage.TotalBytes,
					searchStorage.TotalFiles,
					searchStorage.PathErrors.Count,
					PathEnumeratorHelper.CalculateSearchRateFps(searchStorage.TotalFiles, (DateTime.Now - searchStorage.StartTime).TotalSeconds)));
		}

		internal void PublishSerializedPaths(SerializedBatch batch)
		{
			this.PathsSerialized(this, new SerializedPathsEventArgs(batch));
		}
	}
}
