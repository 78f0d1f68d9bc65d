/*
 * A mutable bag of request settings with no validation: every member is an auto-property, so until
 * a caller sets them the ids stay null, the flags false and RetryWaitTimeSeconds 0.
 */
namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// The settings a <see cref="TransferRequest"/> is built from.
	/// </summary>
	public sealed class TransferRequestConfiguration
	{
		public string Application { get; set; }

		public Guid? ClientRequestId { get; set; }

		public TransferDirection Direction { get; set; }

		public Guid? JobId { get; set; }

		public string Name { get; set; }

		public bool RemotePathsInUncFormat { get; set; }

		public double RetryWaitTimeSeconds { get; set; }

		public bool SubmitApmMetrics { get; set; }

		public string TargetPath { get; set; }
	}
}
