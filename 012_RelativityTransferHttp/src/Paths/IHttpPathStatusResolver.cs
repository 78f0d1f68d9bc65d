namespace Relativity.Transfer.Http.Paths
{
    using System;

    /// <summary>
    /// Defines HTTP path status resolver methods.
    /// </summary>
    internal interface IHttpPathStatusResolver
    {
        /// <summary>
        /// Resolves path status base on exception.
        /// </summary>
        /// <param name="exception">The HTTP exception.</param>
        /// <returns>The path status.</returns>
        TransferPathStatus Resolve(Exception exception);
    }
}
