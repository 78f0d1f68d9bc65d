/*
 * Fills the inherited transfer issue from Aspera per-file or per-session statistics and returns
 * the builder itself so calls can be chained. For a file, the error code and message are copied,
 * and retryability comes from turning the statistics into a path status and asking the checker
 * about that status. For a session, the issue is retryable unless the session's statistics are
 * judged fatal.
 */
namespace Relativity.Transfer.Aspera.Issues
{
	using global::Aspera.Transfer;
	using Paths;
	using Relativity.Transfer.Paths;
	using Relativity.Transfer.Issues;

	/// <inheritdoc cref="IAsperaTransferIssueBuilder"/>
	internal class AsperaTransferIssueBuilder : TransferIssueBuilder, IAsperaTransferIssueBuilder
	{
		private readonly IAsperaPathStatusResolver pathStatusResolver;

		private readonly IPathStatusChecker pathStatusChecker;

		/// <summary>
		///     Initializes a new instance of the <see cref="AsperaTransferIssueBuilder" /> class.
		/// </summary>
		/// <param name="pathStatusChecker">
		///     The path status checker.
		/// </param>
		/// <param name="pathStatusResolver">
		///     The path status resolver.
		/// </param>
		public AsperaTransferIssueBuilder(
			IPathStatusChecker pathStatusChecker,
			IAsperaPathStatusResolver pathStatusResolver)
		{
			this.pathStatusResolver = pathStatusResolver;
			this.pathStatusChecker = pathStatusChecker;
		}

		/// <inheritdoc />
		public ITransferIssueBuilder CreateFromStatistics(FileStats statistics)
		{
			this.FromStatistics(statistics);
			return this;
		}

		/// <inheritdoc />
		public ITransferIssueBuilder CreateFromStatistics(SessionStats statistics)
		{
			this.FromStatistics(statistics);
			return this;
		}

		private void FromStatistics(FileStats statistics)
		{
			this.TransferIssue.Code = statistics.errCode;
			this.TransferIssue.Message = AsperaErrorHelper.GetErrorMessage(statistics.errCode, statistics.errDescription);

			// The injected resolver turns the file statistics into a path status, and the checker
			// judges only that status to set the retry flag.
			var status = pathStatusResolver.Resolve(statistics);
			this.TransferIssue.IsRetryable = pathStatusChecker.IsRetrayable(status);
		}

		private void FromStatistics(SessionStats statistics)
		{
			this.TransferIssue.Code = statistics.ErrorCode;
			this.TransferIssue.Message = AsperaErrorHelper.GetDisplayErrorMessage(statistics);
			// A session judged fatal is never retryable; every other session is.
			this.TransferIssue.IsRetryable = !AsperaErrorStatistics.IsFatal(statistics);
		}
	}
}
