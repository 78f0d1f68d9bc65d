namespace Relativity.Transfer.Issues
{
    /// <summary>
    /// Validation failures are turned into issues that are never retried.
    /// </summary>
    internal static class TransferIssueBuilderExtension
    {
        /// <summary>
        /// Creates <see cref="ITransferIssue" /> object from instance of result of path validation process.
        /// </summary>
        /// <param name="result">Instance of <see cref="PathValidationResult" />.</param>
        /// <returns>Instance of <see cref="ITransferIssue" />.</returns>
        public static ITransferIssue CreateTransferIssue(this PathValidationResult result)
        {
            // The issue carries the validated path and its error message, and is marked not
            // retryable.
            return new TransferIssueBuilder()
                .FromPath(result.ValidatedPath)
                .WithMessage(result.ErrorMessage)
                .WithRetryable(false)
                .Build();
        }
    }
}
