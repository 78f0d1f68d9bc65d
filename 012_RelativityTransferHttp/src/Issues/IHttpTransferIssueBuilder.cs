namespace Relativity.Transfer.Http.Issues
{
    using System;

    /// <summary>
    /// The interface for creating issues when transferring files using HTTP.
    /// </summary>
    internal interface IHttpTransferIssueBuilder : ITransferIssueBuilder
    {
        /// <summary>
        /// Creates from exception.
        /// </summary>
        /// <param name="path">The transfer path.</param>
        /// <param name="exception">The exception.</param>
        /// <returns>The builder itself </returns>
        IHttpTransferIssueBuilder CreateFromException(TransferPath path, Exception exception);
    }
}
