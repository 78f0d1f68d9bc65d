/*
 * Declares a read-only view of aggregated transfer counters as long totals: requested, skipped,
 * transferred, not-found, permission, bad-path, failed and fatal, plus a boolean directory flag.
 */
namespace Relativity.Transfer.Job
{
	internal interface IStatisticsTotals
	{
		long TotalRequestBytes { get; }
		long TotalRequestFiles { get; }
		long TotalRequestDirectories { get; }
		long TotalSkippedFiles { get; }
		long TotalTransferredBytes { get; }
		long TotalTransferredFiles { get; }
		long TotalFilesNotFound { get; }
		long TotalFilePermissionErrors { get; }
		long TotalBadPathErrors { get; }
		long TotalFailedFiles { get; }
		long TotalFatalErrors { get; }

		bool HasDirectories { get; }
	}
}
