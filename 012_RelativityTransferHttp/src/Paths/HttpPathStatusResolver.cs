/*
 * Maps an exception to a transfer path status in two steps: a local check picks a preliminary
 * status from the exception's type, then the injected general resolver turns that status into the
 * final result.
 */
namespace Relativity.Transfer.Http.Paths
{
    using System;
    using System.IO;
    using System.Net.Sockets;

    using Relativity.Transfer.Http.Issues;
    using Relativity.Transfer.Paths;

    /// <summary>
    /// Represents HTTP path status resolver.
    /// </summary>
    internal class HttpPathStatusResolver : IHttpPathStatusResolver
    {
        /// <summary>
        /// General resolver that gets the last word on every status this class derives.
        /// </summary>
        private readonly IPathStatusResolver pathStatusResolver;

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpPathStatusResolver"/> class.
        /// </summary>
        /// <param name="pathStatusResolver">The transfer path status resolver.</param>
        public HttpPathStatusResolver(IPathStatusResolver pathStatusResolver)
        {
            this.pathStatusResolver = pathStatusResolver;
        }

        /// <inheritdoc/>
        public TransferPathStatus Resolve(Exception exception)
        {
            var status = ResolveBasedOnException(exception);
            return this.pathStatusResolver.Resolve(status);
        }

        private static TransferPathStatus ResolveBasedOnException(Exception exception)
        {
            // The three type checks return before ExceptionHelper is consulted, so these exception
            // types never reach it.
            if (exception is ArgumentException)
            {
                return TransferPathStatus.Fatal;
            }

            if (exception is UnauthorizedAccessException)
            {
                return TransferPathStatus.PermissionsError;
            }

            if (exception is FileNotFoundException)
            {
                return TransferPathStatus.FileNotFound;
            }

            if (ExceptionHelper.IsFatalException(exception))
            {
                return TransferPathStatus.Fatal;
            }

            // An exception that matches none of the checks is reported as Failed.
            return TransferPathStatus.Failed;
        }
    }
}
