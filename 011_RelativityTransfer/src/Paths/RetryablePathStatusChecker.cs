/*
 * Decides from a path status and the retry settings whether a path is finished or may be tried
 * again. For the three configurable errors the two answers are opposites: with the setting off the
 * error counts as completed, and with it on it counts as retryable.
 */
namespace Relativity.Transfer.Paths
{
    using System;

    /// <inheritdoc />
    internal class RetryablePathStatusChecker : IPathStatusChecker
    {
        private readonly ClientConfiguration configuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="RetryablePathStatusChecker"/> class.
        /// </summary>
        /// <param name="configuration">Transfer configuration.</param>
        public RetryablePathStatusChecker(ClientConfiguration configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            this.configuration = configuration;
        }

        /// <inheritdoc />
        public bool IsCompleted(TransferPathStatus status)
        {
            // Successful and Skipped are completed whatever the configuration says.
            if (status == TransferPathStatus.Successful || status == TransferPathStatus.Skipped)
            {
                return true;
            }

            if (status == TransferPathStatus.BadPathError && !this.configuration.BadPathErrorsRetry)
            {
                return true;
            }

            if (status == TransferPathStatus.FileNotFound && !this.configuration.FileNotFoundErrorsRetry)
            {
                return true;
            }

            if (status == TransferPathStatus.PermissionsError && !this.configuration.PermissionErrorsRetry)
            {
                return true;
            }

            // Failed, Fatal, None and Started are not completed here.
            return false;
        }

        /// <inheritdoc />
        public bool IsRetrayable(TransferPathStatus status)
        {
            // None and Started are retryable, so a path that never finished counts as one to run
            // again.
            if (status == TransferPathStatus.Failed ||
                status == TransferPathStatus.Started ||
                status == TransferPathStatus.None)
            {
                return true;
            }

            if (status == TransferPathStatus.BadPathError && this.configuration.BadPathErrorsRetry)
            {
                return true;
            }

            if (status == TransferPathStatus.FileNotFound && this.configuration.FileNotFoundErrorsRetry)
            {
                return true;
            }

            if (status == TransferPathStatus.PermissionsError && this.configuration.PermissionErrorsRetry)
            {
                return true;
            }

            // Fatal, Successful and Skipped are not retryable. Fatal is therefore neither
            // completed nor retryable under this checker.
            return false;
        }
    }
}
