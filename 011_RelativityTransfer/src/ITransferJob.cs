/*
 * Declares the job a transfer client creates: callers add paths one at a time, as collections or
 * as serialized batches, may change the data rate while it runs, and complete it to get a result.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Represents a running transfer job: paths are added to it and it is completed for a result.
	/// </summary>
	public interface ITransferJob : IDisposable
	{
		ClientConfiguration Configuration { get; }

		bool IsDataRateChangeSupported { get; }

		ITransferJobService JobService { get; }

		ITransferRequest Request { get; }

		TransferJobStatus Status { get; }

		void AddPath(TransferPath path);

		void AddPath(TransferPath path, CancellationToken token);

		void AddPaths(IEnumerable<TransferPath> paths);

		void AddPaths(IEnumerable<TransferPath> paths, CancellationToken token);

		Task AddPathsAsync(SerializedBatch batch);

		Task AddPathsAsync(SerializedBatch batch, CancellationToken token);

		Task AddPathsAsync(IEnumerable<TransferPath> paths);

		Task AddPathsAsync(IEnumerable<TransferPath> paths, CancellationToken token);

		/// <summary>
		/// Both rates are in megabits per second, as the parameter names show;
		/// IsDataRateChangeSupported reports whether the job offers rate changes.
		/// </summary>
		int ChangeDataRate(int minRateMbps, int targetRateMbps);

		int ChangeDataRate(int minRateMbps, int targetRateMbps, CancellationToken token);

		Task<int> ChangeDataRateAsync(int minRateMbps, int targetRateMbps);

		Task<int> ChangeDataRateAsync(int minRateMbps, int targetRateMbps, CancellationToken token);

		/// <summary>
		/// Each CompleteAsync overload yields the ITransferResult; the TimeSpan overloads add a
		/// time limit next to the optional cancellation token.
		/// </summary>
		Task<ITransferResult> CompleteAsync();

		Task<ITransferResult> CompleteAsync(CancellationToken token);

		Task<ITransferResult> CompleteAsync(TimeSpan timeout);

		Task<ITransferResult> CompleteAsync(TimeSpan timeout, CancellationToken token);

		PathValidationResult ValidatePath(TransferPath path);
	}
}
