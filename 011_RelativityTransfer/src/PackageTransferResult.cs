namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Represents the final result of transferring a list of files.
	/// </summary>
	public sealed class PackageTransferResult : IPackageTransferResult
	{
		/// <summary>
		/// All transfer members delegate to this result, and the package members to packageResult,
		/// so values always reflect the wrapped objects at read time.
		/// </summary>
		private readonly ITransferResult result;
		private readonly IPackageResult packageResult;

		/// <summary>
		/// Initializes a new instance of the <see cref="PackageTransferResult"/> class.
		/// </summary>
		/// <param name="result">The transfer result.</param>
		/// <param name="packageResult">The package result.</param>
		/// <exception cref="System.ArgumentNullException">result is null</exception>
		public PackageTransferResult(ITransferResult result, IPackageResult packageResult)
		{
			// Only the transfer result is required. A null package result is accepted, but reading
			// PackageTime, PackagedSourceFiles or PackageFileNames will then throw
			// NullReferenceException.
			if (result == null)
			{
				throw new ArgumentNullException(nameof(result));
			}

			this.result = result;
			this.packageResult = packageResult;
		}

		/// <inheritdoc />
		public TimeSpan PackageTime => packageResult.PackageTime;
		
		/// <inheritdoc />
		public long PackagedSourceFiles => packageResult.PackagedSourceFiles;

		/// <inheritdoc />
		public IList<string> PackageFileNames => packageResult.PackageFileNames;

		/// <inheritdoc />
		public ClientConfiguration Configuration => result.Configuration;

		/// <inheritdoc />
		public TimeSpan Elapsed => result.Elapsed;

		/// <inheritdoc />
		public DateTime? EndTime => result.EndTime;

		/// <inheritdoc />
		public IReadOnlyList<ITransferIssue> Issues => result.Issues;

		/// <inheritdoc />
		public int MinDataRateMbps => result.MinDataRateMbps;

		/// <inheritdoc />
		public ITransferRequest Request => result.Request;

		/// <inheritdoc />
		public int RetryCount => result.RetryCount;

		/// <inheritdoc />
		public IReadOnlyList<ITransferStatistics> Statistics => result.Statistics;

		/// <inheritdoc />
		public DateTime? StartTime => result.StartTime;

		/// <inheritdoc />
		public TransferStatus Status => result.Status;

		/// <inheritdoc />
		public int TargetDataRateMbps => result.TargetDataRateMbps;

		/// <inheritdoc />
		public long TotalFailedFiles => result.TotalFailedFiles;

		/// <inheritdoc />
		public long TotalFatalErrors => result.TotalFatalErrors;

		/// <inheritdoc />
		public long TotalFilesNotFound => result.TotalFilesNotFound;

		/// <inheritdoc />
		public long TotalFilePermissionErrors => result.TotalFilePermissionErrors;

		/// <inheritdoc />
		public long TotalBadPathErrors => result.TotalBadPathErrors;

		/// <inheritdoc />
		public long TotalSkippedFiles => result.TotalSkippedFiles;

		/// <inheritdoc />
		public long TotalTransferredBytes => result.TotalTransferredBytes;

		/// <inheritdoc />
		public long TotalTransferredFiles => result.TotalTransferredFiles;

		/// <inheritdoc />
		public double TransferRateMbps => result.TransferRateMbps;

		/// <inheritdoc />
		public ITransferIssue TransferError => result.TransferError;
	}
}
