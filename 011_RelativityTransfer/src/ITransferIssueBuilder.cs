/*
 * Declares a fluent builder for transfer issues: each With or From method returns the builder so
 * settings chain in one expression, and Build returns the finished ITransferIssue.
 */
namespace Relativity.Transfer
{
	/// <summary>
	/// Builds a <see cref="ITransferIssue"/> step by step.
	/// </summary>
	public interface ITransferIssueBuilder
	{
		ITransferIssueBuilder WithAttributes(IssueAttributes attributes);

		ITransferIssueBuilder WithMaxRetryAttempts(int maxRetryAttempts);

		ITransferIssueBuilder WithRetryAttempt(int retryAttempt);

		ITransferIssueBuilder FromJobPath(JobTransferPath jobPath);

		ITransferIssueBuilder FromPath(TransferPath path);

		ITransferIssueBuilder WithIndex(int index);

		ITransferIssueBuilder WithMessage(string message);

		ITransferIssueBuilder WithRetryable(bool retrayable);

		ITransferIssue Build();
	}
}
