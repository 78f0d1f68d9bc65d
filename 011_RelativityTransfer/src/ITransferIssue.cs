namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Represents an issue (warning or error) raised during a transfer.
	/// </summary>
	public interface ITransferIssue
	{
		IssueAttributes Attributes { get; }

		int? Code { get; }

		int Index { get; }

		bool IsRetryable { get; }

		int MaxRetryAttempts { get; }

		string Message { get; }

		TransferPath Path { get; }

		int RetryAttempt { get; }

		DateTime Timestamp { get; }
	}
}
