namespace Relativity.Transfer.Http.Issues
{
    using System;
    using System.Net.Http;

    using Relativity.Transfer.Http.Paths;
    using Relativity.Transfer.Issues;
    using Relativity.Transfer.Paths;

    /// <summary>
    /// Represents helper class that creates <see cref="TransferIssue"/>.
    /// </summary>
    internal class HttpTransferIssueBuilder : TransferIssueBuilder, IHttpTransferIssueBuilder
    {
        /// <summary>
        /// Gets the path status checker.
        /// </summary>
        private readonly IPathStatusChecker pathStatusChecker;

        /// <summary>
        /// Gets the HTTP path status resolver.
        /// </summary>
        private readonly IHttpPathStatusResolver pathStatusResolver;

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpTransferIssueBuilder"/> class.
        /// </summary>
        /// <param name="pathStatusChecker">The path status checker.</param>
        /// <param name="pathStatusResolver">The path status resolver.</param>
        public HttpTransferIssueBuilder(IPathStatusChecker pathStatusChecker, IHttpPathStatusResolver pathStatusResolver)
        {
            this.pathStatusResolver = pathStatusResolver;
            this.pathStatusChecker = pathStatusChecker;
        }

        /// <inheritdoc/>
        public IHttpTransferIssueBuilder CreateFromException(TransferPath path, Exception exception)
        {
            this.TransferIssue.Message = HttpErrorCodes.GetErrorMessage(exception);
            this.TransferIssue.Code = HttpErrorCodes.GetErrorCode(exception);
            // The status is resolved from the same exception so that retryability follows the path
            // status rather than the message or code.
            var pathStatus = this.pathStatusResolver.Resolve(exception);
            // The issue is retryable only when the checker accepts the resolved status; Fatal and
            // other non-retryable statuses give an issue that is not retried.
            this.TransferIssue.IsRetryable = this.pathStatusChecker.IsRetrayable(pathStatus);
            this.TransferIssue.Path = path;

            // Returns this builder so calls can be chained.
            return this;
        }
    }
}
