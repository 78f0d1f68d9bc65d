using System;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
    /// <summary>
    /// Represents methods to interact with Relativity instance settings.
    /// </summary>
    public class InstanceSettingService : IInstanceSettingService
    {
        /// <summary>
        /// Represents cloud setting name.
        /// </summary>
        public const string CloudInstanceName = "CloudInstance";

        /// <summary>
        /// Represents cloud setting section name.
        /// </summary>
        public const string CloudInstanceSectionName = "Relativity.Core";

        private readonly RelativityConnectionInfo connectionInfo;

        private readonly IInstanceSettingRetriever instanceSettingRetriever;

        /// <summary>
        /// Creates a new instance of <see cref="InstanceSettingService" />.
        /// </summary>
        public InstanceSettingService(RelativityConnectionInfo connectionInfo, ITransferLog transferLog)
            : this(connectionInfo, transferLog, ClientConfiguration.DefaultMaxHttpRetryAttempts, ClientConfiguration.DefaultHttpTimeoutSeconds)
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="InstanceSettingService" />.
        /// </summary>
        public InstanceSettingService(RelativityConnectionInfo connectionInfo, ITransferLog transferLog, int maxRetryAttempts, double timeoutSeconds)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            if (transferLog == null)
            {
                throw new ArgumentNullException("transferLog");
            }

            this.connectionInfo = connectionInfo;
            // MaxRetryAttempts and TimeoutSeconds are copied into the retriever at construction,
            // so changing these properties later does not change how calls are retried.
            this.MaxRetryAttempts = maxRetryAttempts;
            this.TimeoutSeconds = timeoutSeconds;
            this.instanceSettingRetriever = new RestApiInstanceSettingsRetriever(connectionInfo, transferLog, maxRetryAttempts, timeoutSeconds);
        }

        /// <summary>
        /// The chained constructor already builds a REST retriever with 5 attempts and 300 seconds;
        /// this assignment then replaces it, so the supplied retriever is the one used.
        /// </summary>
        internal InstanceSettingService(IInstanceSettingRetriever instanceSettingRetriever, RelativityConnectionInfo connectionInfo, ITransferLog transferLog)
            : this(connectionInfo, transferLog)
        {
            // A null retriever is not rejected here and would fail only on the first fetch.
            this.instanceSettingRetriever = instanceSettingRetriever;
        }

        /// <summary>
        /// Gets the connection information.
        /// </summary>
        public RelativityConnectionInfo ConnectionInfo
        {
            get
            {
                return this.connectionInfo;
            }
        }

        /// <summary>
        /// Gets or sets the max retry attempts.
        /// </summary>
        public int MaxRetryAttempts { get; set; }

        /// <summary>
        /// Gets or sets the timeout in seconds.
        /// </summary>
        public double TimeoutSeconds { get; set; }

        /// <summary>
        /// Retrieves all instance settings.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <returns> The collection of instance settings. </returns>
        public async Task<System.Collections.Generic.IEnumerable<InstanceSetting>> GetAllAsync(CancellationToken token)
        {
            // Await continuations do not resume on the caller's synchronization context, which
            // keeps blocking callers from deadlocking on a UI or ASP.NET context.
            return await instanceSettingRetriever.GetAllAsync(token).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the cloud.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <returns> True if cloud instance. Otherwise, false. </returns>
        public async Task<bool> GetCloudInstanceAsync(CancellationToken token)
        {
            var setting = await GetSingleAsync(CloudInstanceSectionName, CloudInstanceName, token).ConfigureAwait(false);
            // A missing setting, a null value or text that is not "true" or "false" gives false,
            // so a fetch that returns nothing is reported as not cloud.
            return !bool.TryParse((setting != null) ? setting.Value : null, out bool flag) ? false : flag;
        }

        /// <summary>
        /// Gets the instance id as <see cref="Guid" />.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <returns> The instance ID. </returns>
        public async Task<Guid?> GetInstanceIdAsync(CancellationToken token)
        {
            // The identifier is read from the same "Relativity.Core" section as the cloud flag.
            var setting = await GetSingleAsync(CloudInstanceSectionName, "InstanceIdentifier", token).ConfigureAwait(false);
            Guid result;
            // Null is returned both when the setting is absent and when its value is not a valid
            // GUID, so callers cannot tell these cases apart.
            return (setting != null && Guid.TryParse(setting.Value, out result)) ? new Guid?(result) : null;
        }

        /// <summary>
        /// Retrieves single instance setting.
        /// </summary>
        /// <param name="section">The value of instance setting section.</param>
        /// <param name="name">The value of instance setting name.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns> The <see cref="InstanceSetting" />. </returns>
        public async Task<InstanceSetting> GetSingleAsync(string section, string name, CancellationToken token)
        {
            // Section and name are passed through unchecked, so the retriever decides what happens
            // with null or empty values.
            return await instanceSettingRetriever.GetSingleAsync(section, name, token).ConfigureAwait(false);
        }
    }
}
