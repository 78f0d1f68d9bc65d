using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
    /// <summary>
    /// Represents a service that can retrieve information about the host server.
    /// </summary>
    internal class InstanceDetailsService : RestServiceBase, IInstanceDetailsService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstanceDetailsService"/> class.
        /// </summary>
        /// <param name="connectionInfo">
        /// The connection information.
        /// </param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "This object is properly disposed.")]
        public InstanceDetailsService(RelativityConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstanceDetailsService"/> class.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="log">The transfer log.</param>
        public InstanceDetailsService(RelativityConnectionInfo connectionInfo, ITransferLog log)
            : base(connectionInfo, log)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstanceDetailsService"/> class.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="log">The transfer log.</param>
        /// <param name="maxRetryAttempts">The maximum number of retry attempts to use.</param>
        /// <param name="timeoutSeconds">The timeout value in seconds (time before timing out).</param>
        public InstanceDetailsService(RelativityConnectionInfo connectionInfo, ITransferLog log, int maxRetryAttempts, double timeoutSeconds)
            : base(connectionInfo, log, maxRetryAttempts, timeoutSeconds)
        {
        }

        /// <inheritdoc />
        public async Task<Version> GetRelativityVersionAsync(CancellationToken token)
        {
            // The cache key is per host, so different servers keep separate versions.
            string key = CoreMemoryCacheKeys.CreateRelativityVersionKey(this.ServiceFactory.ConnectionInfo.Host);

            using (var cacheRepository = new MemoryCacheRepository(TransferCache.Default))
            {
                // see if we can deserialize the object from the cache
                var version = cacheRepository.SelectByKey<Version>(key);
                if (version == null)
                {
                    this.Log.LogDebug("Preparing to retrieve the version from the '{Host}' Relativity instance.", this.ConnectionInfo.Host);

                    // get the version
                    var client = new RestClient(
                        new HttpConnectionInfo(this.ConnectionInfo),
                        this.Log,
                        this.TimeoutSeconds,
                        this.MaxRetryAttempts);
                    // Passes the token given to this method, so cancelling it stops
                    // the request and its retries.
                    string result = await client.RequestJsonPostAsync(
                                        "/relativity.rest/api/Relativity.Services.InstanceDetails.IInstanceDetailsModule/InstanceDetailsService/GetRelativityVersionAsync",
                                        null,
                        retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
                        (exception, timespan, context) => this.Log.LogError(exception, "Retry - {Timespan} - Failed to retrieve the version from the '{Host}' Relativity instance.", timespan, this.ConnectionInfo.Host),
                        (code) => "Relativiy version",
                        (code) => string.Format(CultureInfo.CurrentCulture, CoreStrings.RelativityVersionHttpPostExceptionMessage, this.ConnectionInfo.Host),
                        token).ConfigureAwait(false);

                    this.Log.LogDebug("Successfully retrieved the version from the '{Host}' Relativity instance.", this.ConnectionInfo.Host);

                    if (!string.IsNullOrEmpty(result))
                    {
                        // The body is a JSON string literal, so the surrounding quotes must be
                        // removed before parsing.
                        result = result.Trim('\"'); // result looks like: "9.5.267.12"

                        if (!System.Version.TryParse(result, out version))
                        {
                            this.Log.LogError("Failed to parse the {Version} response to a Version object.", result);
                        }
                    }
                }

                // A failed lookup or parse falls back to version 0.0.
                if (version == null)
                {
                    // fail gracefully in case there were issues retrieving the version
                    version = new Version();
                }

                // update the cache
                cacheRepository.Upsert(key, version);
                return version;
            }
        }
    }
}
