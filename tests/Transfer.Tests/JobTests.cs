/*
 * Tests the retry wait calculation of TransferRequest and the bookkeeping of TransferJobService.
 * The service's checks cover statistics, remaining time, which paths can be retried, the overall
 * status, and totals carried across retries. Each service test saves TransferPath objects, then
 * fetches the job's record with GetJobTransferPath. It changes that record's status or bytes and
 * saves it again to update it. The assembly attribute runs all tests in sequence because some
 * change global settings.
 */
using System;
using System.Linq;
using Relativity.Transfer;
using Xunit;

// The batch tests change the process-wide batch and path settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Transfer.Tests
{
	public class JobTests
	{
		[Fact]
		public void RetryWaitsGrowByBackoffUnlessTheRequestFixesThem()
		{
			// With no fixed wait, attempt i waits 2^i seconds: 1 gives 2 seconds and 4 gives 16.
			var backoff = new TransferRequest(new TransferRequestConfiguration { RetryWaitTimeSeconds = 0 }).RetryStrategy.Calculation;
			Assert.Equal(new[] { 2.0, 4, 8, 16 }, Enumerable.Range(1, 4).Select(i => backoff(i).TotalSeconds));

			// A non-zero wait is used for every attempt unchanged.
			var fixedWait = new TransferRequest(new TransferRequestConfiguration { RetryWaitTimeSeconds = 5 }).RetryStrategy.Calculation;
			Assert.Equal(new[] { 5.0, 5, 5 }, Enumerable.Range(1, 3).Select(i => fixedWait(i).TotalSeconds));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void StatisticsCountThePathsAndTheRemainingTimeFollowsTheRate(bool savingMemory)
		{
			const long MiB = 1024 * 1024;
			// Both memory modes must give the same figures.
			var configuration = new ClientConfiguration { SavingMemoryMode = savingMemory };
			var service = new TransferJobService(new TransferRequest(), configuration, new NullTransferLog(), default);
			var first = new TransferPath("/src/a.bin", TransferPathAttributes.File, "/t", TransferDirection.Upload, null, MiB);
			var second = new TransferPath("/src/b.bin", TransferPathAttributes.File, "/t", TransferDirection.Upload, null, 3 * MiB);
			service.Save(first);
			service.Save(second);
			// The job's own record of the path; saving it after the changes below updates the job.
			JobTransferPath done = service.GetJobTransferPath(first);
			done.Status = TransferPathStatus.Successful;
			done.BytesTransferred = MiB;
			service.Save(done);
			// 8 seconds for the one transferred MiB drives the rate and remaining time below.
			service.Statistics.TransferTimeSeconds = 8;

			ITransferStatistics statistics = service.CalculateStatistics();

			Assert.Equal(2, statistics.TotalRequestFiles);
			Assert.Equal(4 * MiB, statistics.TotalRequestBytes);
			Assert.Equal(1, statistics.TotalTransferredFiles);
			// 1 MiB done out of 4 MiB is 25 percent.
			Assert.Equal(25, statistics.Progress);
			// 1 MiB is 8 binary megabits, sent over 8 seconds, so the rate is 1.
			Assert.Equal(1, statistics.TransferRateMbps);
			// The remaining 3 MiB at 1 MiB per 8 seconds takes 24 seconds.
			Assert.Equal(TimeSpan.FromSeconds(24), statistics.RemainingTime);
			// Only the path not marked successful is retryable.
			Assert.Equal(new[] { second }, service.GetRetryableRequestTransferPaths());
		}

		[Fact]
		public void TransferStatusIsFailedWhilePathsRemainAndFatalWinsOverSuccess()
		{
			var service = new TransferJobService(new TransferRequest(), new ClientConfiguration(), new NullTransferLog(), default);
			var paths = new[] { "/a", "/b" }.Select(x => new TransferPath(x, TransferPathAttributes.File, "/t", TransferDirection.Upload)).ToList();
			paths.ForEach(service.Save);
			JobTransferPath first = service.GetJobTransferPath(paths[0]);
			first.Status = TransferPathStatus.Successful;
			service.Save(first);
			// The second path is still unfinished, so the job counts as failed.
			Assert.Equal(TransferStatus.Failed, service.CalculateTransferStatus());

			JobTransferPath second = service.GetJobTransferPath(paths[1]);
			second.Status = TransferPathStatus.Skipped;
			service.Save(second);
			// A skipped path counts toward success.
			Assert.Equal(TransferStatus.Successful, service.CalculateTransferStatus());

			second.Status = TransferPathStatus.Fatal;
			service.Save(second);
			// One fatal path outweighs the successful one.
			Assert.Equal(TransferStatus.Fatal, service.CalculateTransferStatus());
		}

		[Fact]
		public void StatisticsOfEarlierAttemptsAddUpAfterARetry()
		{
			var service = new TransferJobService(new TransferRequest(), new ClientConfiguration(), new NullTransferLog(), default);
			service.Save(new TransferPath("/a", TransferPathAttributes.File, "/t", TransferDirection.Upload, null, 10));
			service.Statistics.TransferTimeSeconds = 3;
			// The 3 seconds of the first attempt are stored before the retry starts a new attempt
			// with 4 seconds, and the total adds both.
			service.SaveStatistics();
			service.IncrementRetryAttempt();
			service.Statistics.TransferTimeSeconds = 4;

			ITransferStatistics statistics = service.CalculateStatistics();

			Assert.Equal(7, statistics.TransferTimeSeconds);
			Assert.Equal(1, statistics.RetryAttempt);
		}
	}
}
