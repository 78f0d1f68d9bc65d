/*
 * Declares what a transfer request carries: the paths and their direction, a target path, optional
 * resolvers for source and target paths, a retry strategy, batch numbering and identifiers tying
 * it to a job and a client.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Represents a request to upload or download paths.
	/// </summary>
	public interface ITransferRequest
	{
		string Application { get; set; }

		int BatchNumber { get; }

		Guid? ClientRequestId { get; set; }

		TransferContext Context { get; set; }

		TransferDirection Direction { get; set; }

		Guid? JobId { get; set; }

		string Name { get; set; }

		IReadOnlyList<TransferPath> Paths { get; }

		bool RemotePathsInUncFormat { get; set; }

		IRetryStrategy RetryStrategy { get; set; }

		IRemotePathResolver SourcePathResolver { get; set; }

		bool SubmitApmMetrics { get; set; }

		object Tag { get; set; }

		string TargetPath { get; set; }

		IRemotePathResolver TargetPathResolver { get; set; }

		int TotalBatchCount { get; }
	}
}
