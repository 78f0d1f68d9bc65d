namespace Relativity.Transfer
{
	using System.Collections.Generic;

	/// <summary>
	/// Keeps the state of a transfer job: its paths, their outcomes, its statistics and its retry count.
	/// </summary>
	public interface ITransferJobService
	{
		/// <summary>
		/// Gets the live statistics of the current attempt.
		/// </summary>
		TransferStatistics Statistics { get; }

		ITransferStatistics CalculateStatistics();

		TransferStatus CalculateTransferStatus();

		void Clear();

		JobTransferPath GetJobTransferPath(TransferPath path);

		IReadOnlyCollection<TransferPath> GetRetryableRequestTransferPaths();

		void IncrementRetryAttempt();

		bool IsCompleted(TransferPathStatus status);

		void PublishStatistics(bool force);

		void RemoveRetryableTransferPaths(IEnumerable<TransferPath> paths);

		void ResetRetryAttempt();

		void Save(JobTransferPath path);

		void Save(TransferPath path);

		void SaveStatistics();
	}
}
