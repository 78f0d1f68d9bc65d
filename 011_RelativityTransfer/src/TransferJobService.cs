namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;

	using Relativity.Transfer.Job;
	using Relativity.Transfer.Paths;

	/// <summary>
	/// Keeps the paths of a job with their outcomes and works out its statistics and status from them.
	/// In saving-memory mode, successful paths are only counted.
	/// </summary>
	internal class TransferJobService : ITransferJobService
	{
		private readonly object syncRoot = new object();
		private readonly ITransferRequest request;
		private readonly ClientConfiguration configuration;
		private readonly ITransferLog log;
		private readonly CancellationToken token;
		private readonly ITransferPathRepository requestPaths;
		private readonly IJobTransferPathRepository jobPaths;
		private readonly IStatisticsCalculator statisticsCalculator;
		private readonly RemainingTimeCalculator remainingTimeCalculator;
		private readonly IPathStatusChecker pathStatusChecker;
		private DateTime lastPublished = DateTime.MinValue;

		public TransferJobService(ITransferRequest request, ClientConfiguration configuration, ITransferLog log, CancellationToken token)
		{
			this.request = request ?? throw new ArgumentNullException(nameof(request));
			this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
			this.log = log ?? throw new ArgumentNullException(nameof(log));
			this.token = token;
			var keyGenerator = new PrimaryKeyGenerator();
			if (configuration.SavingMemoryMode)
			{
				var memorySavingJobPaths = new MemorySavingJobTransferPathRepository(new JobTransferPathRepository(keyGenerator));
				this.jobPaths = memorySavingJobPaths;
				this.requestPaths = new MemorySavingTransferPathRepository(new TransferPathRepository(keyGenerator));
				this.statisticsCalculator = new StatisticsCalculator(new MemorySavingStatisticsTotalsCalculator(memorySavingJobPaths));
			}
			else
			{
				this.jobPaths = new JobTransferPathRepository(keyGenerator);
				this.requestPaths = new TransferPathRepository(keyGenerator);
				this.statisticsCalculator = new StatisticsCalculator(new StatisticsTotalsCalculator(this.jobPaths));
			}

			this.remainingTimeCalculator = new RemainingTimeCalculator(GlobalSettings.Instance);
			this.pathStatusChecker = new RetryablePathStatusChecker(configuration);
			this.Statistics = new TransferStatistics(request);
		}

		public TransferStatistics Statistics { get; }

		/// <summary>
		/// The statistics of the current attempt added to those saved from earlier attempts, with the totals taken from the paths.
		/// </summary>
		public ITransferStatistics CalculateStatistics()
		{
			lock (this.syncRoot)
			{
				TransferStatistics statistics = this.statisticsCalculator.Calculate(this.Statistics);
				statistics.RemainingTime = this.remainingTimeCalculator.Calculate(statistics);
				return statistics;
			}
		}

		/// <summary>
		/// Fatal when a path ended fatally, canceled when the job or a path was canceled, failed while a path is not completed, else successful.
		/// </summary>
		public TransferStatus CalculateTransferStatus()
		{
			List<TransferPathStatus> statuses = this.jobPaths.SelectAll().Select(x => x.Status).ToList();
			if (statuses.Contains(TransferPathStatus.Fatal))
			{
				return TransferStatus.Fatal;
			}

			if (this.token.IsCancellationRequested || statuses.Contains(TransferPathStatus.Canceled))
			{
				return TransferStatus.Canceled;
			}

			return statuses.All(this.IsCompleted) && !this.Statistics.JobError ? TransferStatus.Successful : TransferStatus.Failed;
		}

		public void Clear()
		{
			lock (this.syncRoot)
			{
				this.requestPaths.Clear();
				this.jobPaths.Clear();
				this.statisticsCalculator.Clear();
				this.remainingTimeCalculator.Clear();
				this.Statistics.Clear();
			}
		}

		public JobTransferPath GetJobTransferPath(TransferPath path) => this.jobPaths.SelectByKey(path);

		/// <summary>
		/// The request paths not yet transferred, or whose outcome may be retried.
		/// </summary>
		public IReadOnlyCollection<TransferPath> GetRetryableRequestTransferPaths()
		{
			return this.requestPaths.SelectAll()
				.Where(
					path =>
						{
							JobTransferPath jobPath = this.jobPaths.SelectByKey(path);
							return jobPath == null || this.pathStatusChecker.IsRetrayable(jobPath.Status);
						})
				.ToList();
		}

		public void IncrementRetryAttempt() => this.Statistics.RetryAttempt++;

		public bool IsCompleted(TransferPathStatus status) => this.pathStatusChecker.IsCompleted(status);

		/// <summary>
		/// Publishes the statistics to the request's context, at most once per the context's statistics rate unless forced.
		/// </summary>
		public void PublishStatistics(bool force)
		{
			TransferContext context = this.request.Context;
			if (context == null)
			{
				return;
			}

			lock (this.syncRoot)
			{
				DateTime now = DateTime.Now;
				if (!force && (now - this.lastPublished).TotalSeconds < context.StatisticsRateSeconds)
				{
					return;
				}

				this.lastPublished = now;
			}

			context.PublishTransferStatistics(this.request, this.CalculateStatistics());
		}

		public void RemoveRetryableTransferPaths(IEnumerable<TransferPath> paths)
		{
			if (paths == null)
			{
				throw new ArgumentNullException(nameof(paths));
			}

			foreach (TransferPath path in paths)
			{
				this.requestPaths.Delete(path);
				this.jobPaths.Delete(path);
			}
		}

		public void ResetRetryAttempt() => this.Statistics.RetryAttempt = 0;

		public void Save(JobTransferPath path)
		{
			if (path == null)
			{
				throw new ArgumentNullException(nameof(path));
			}

			this.jobPaths.Upsert(path);
			if (this.configuration.SavingMemoryMode)
			{
				this.requestPaths.Delete(path);
			}
		}

		/// <summary>
		/// Stores a request path, and a job path for it that is not yet transferred.
		/// </summary>
		public void Save(TransferPath path)
		{
			if (path == null)
			{
				throw new ArgumentNullException(nameof(path));
			}

			this.requestPaths.Upsert(path);
			if (this.jobPaths.SelectByKey(path) == null)
			{
				this.jobPaths.Upsert(new JobTransferPath { Path = path, Status = TransferPathStatus.None });
			}
		}

		/// <summary>
		/// Keeps a copy of the current attempt's statistics before a retry.
		/// </summary>
		public void SaveStatistics()
		{
			this.statisticsCalculator.Save(this.Statistics.DeepCopy());
			this.log.LogDebug("Saved the statistics of retry attempt {RetryAttempt}.", this.Statistics.RetryAttempt);
		}
	}
}
