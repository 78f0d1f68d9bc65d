/*
 * Declares mutable statistics for one transfer attempt: requested and transferred totals, skipped
 * and failed counts, rates, progress, timing and any job-level error, with Order and RetryAttempt
 * placing it among the job's attempts.
 */
namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Represents the statistics of a transfer attempt.
	/// </summary>
	public interface ITransferStatistics
	{
		double AverageTransferRateMbps { get; set; }

		DateTime? EndTime { get; set; }

		Guid Id { get; set; }

		bool JobError { get; set; }

		long JobErrorCode { get; set; }

		string JobErrorMessage { get; set; }

		int Order { get; set; }

		DateTime? PreCalcEndTime { get; set; }

		DateTime? PreCalcStartTime { get; set; }

		double Progress { get; set; }

		TimeSpan RemainingTime { get; set; }

		ITransferRequest Request { get; }

		int RetryAttempt { get; set; }

		DateTime? StartTime { get; set; }

		long TotalBadPathErrors { get; set; }

		long TotalFailedFiles { get; set; }

		long TotalFilesNotFound { get; set; }

		long TotalFatalErrors { get; set; }

		/// <summary>
		/// This name differs by one letter from TotalFilePermissionErrors on ITransferResult, so
		/// any mapping between the two has to name each one exactly.
		/// </summary>
		long TotalFilePermissionsErrors { get; set; }

		long TotalRequestBytes { get; set; }

		long TotalRequestFiles { get; set; }

		long TotalSkippedFiles { get; set; }

		long TotalTransferredBytes { get; set; }

		long TotalTransferredFiles { get; set; }

		double TransferRateMbps { get; set; }

		double TransferTimeSeconds { get; set; }

		void Clear();

		ITransferStatistics DeepCopy();
	}
}
