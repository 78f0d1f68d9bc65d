/*
 * Declares the read-only outcome of a job: timing, data rates, issues, overall status and totals
 * of files and bytes by outcome, with a list of per-attempt statistics.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Represents the result of a transfer.
	/// </summary>
	public interface ITransferResult
	{
		ClientConfiguration Configuration { get; }

		TimeSpan Elapsed { get; }

		DateTime? EndTime { get; }

		IReadOnlyList<ITransferIssue> Issues { get; }

		int MinDataRateMbps { get; }

		ITransferRequest Request { get; }

		int RetryCount { get; }

		IReadOnlyList<ITransferStatistics> Statistics { get; }

		DateTime? StartTime { get; }

		TransferStatus Status { get; }

		int TargetDataRateMbps { get; }

		long TotalBadPathErrors { get; }

		long TotalFailedFiles { get; }

		long TotalFatalErrors { get; }

		long TotalFilePermissionErrors { get; }

		long TotalFilesNotFound { get; }

		long TotalSkippedFiles { get; }

		long TotalTransferredBytes { get; }

		long TotalTransferredFiles { get; }

		/// <summary>
		/// TransferError is a single issue held apart from the Issues list.
		/// </summary>
		ITransferIssue TransferError { get; }

		double TransferRateMbps { get; }
	}
}
