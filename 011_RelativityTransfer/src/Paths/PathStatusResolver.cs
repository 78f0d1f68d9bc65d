/*
 * Maps a path status to the status to record, based on the retry settings in the client
 * configuration.
 */
namespace Relativity.Transfer.Paths
{
    /// <inheritdoc />
    internal class PathStatusResolver : IPathStatusResolver
    {
        private readonly ClientConfiguration configuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="PathStatusResolver"/> class.
        /// </summary>
        /// <param name="configuration">The transfer configuration.</param>
        public PathStatusResolver(ClientConfiguration configuration)
        {
            this.configuration = configuration;
        }

        /// <inheritdoc />
        public TransferPathStatus Resolve(TransferPathStatus pathStatus)
        {
            // Permission, not-found and bad-path errors become Fatal when their retry setting is
            // off. With retry on, the status passes through unchanged.
            if (pathStatus == TransferPathStatus.PermissionsError && !this.configuration.PermissionErrorsRetry)
            {
                return TransferPathStatus.Fatal;
            }

            if (pathStatus == TransferPathStatus.FileNotFound && !this.configuration.FileNotFoundErrorsRetry)
            {
                // When not-found errors are disabled, FileNotFound is kept even with retry off, so
                // it does not become Fatal.
                return this.configuration.FileNotFoundErrorsDisabled
                    ? pathStatus
                    : TransferPathStatus.Fatal;
            }

            if (pathStatus == TransferPathStatus.BadPathError && !this.configuration.BadPathErrorsRetry)
            {
                return TransferPathStatus.Fatal;
            }

            // All other statuses, such as Failed or Successful, are returned as given.
            return pathStatus;
        }
    }
}
