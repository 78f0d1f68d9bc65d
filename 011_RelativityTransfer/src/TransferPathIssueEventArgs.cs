using System;

namespace Relativity.Transfer
{
    /// <summary>
    /// The <see cref="EventArgs"/> for transfer path issues.
    /// </summary>
    /// <seealso cref="EventArgs" />
    public class TransferPathIssueEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TransferPathIssueEventArgs"/> class.
        /// </summary>
        /// <param name="request">The transfer request.</param>
        /// <param name="issue">The transfer issue.</param>
        public TransferPathIssueEventArgs(ITransferRequest request, ITransferIssue issue)
        {
            // Both engine issue events build this type, so neither may publish without a request
            // and an issue.
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (issue == null)
            {
                throw new ArgumentNullException("issue");
            }
            Request = request;
            Issue = issue;
            // The flag is copied once, so later changes to the issue's IsRetryable are not
            // reflected here.
            IsRetryable = issue.IsRetryable;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The issue that occurred when processing the path.
        /// </summary>
        public ITransferIssue Issue { get; }

        /// <summary>
        /// True if this issue to be retried; otherwise, false.
        /// </summary>
        public bool IsRetryable { get; }

        /// <summary>
        /// The transfer request that failed.
        /// </summary>
        public ITransferRequest Request { get; }

        #endregion
    }
}
