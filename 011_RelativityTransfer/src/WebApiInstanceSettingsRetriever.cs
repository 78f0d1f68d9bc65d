/*
 * Reads instance settings through user-manager and Relativity-manager services taken from an
 * IServiceFactory, logging in before the query. The full list is kept in TransferCache.Default
 * under a key built from the host. GetSingleAsync always goes through GetAllAsync, so one fetch
 * serves later single lookups for the same host while the cache entry lasts, and section and name
 * are matched without regard to case.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
    /// <summary>
    /// Methods used to retrieve a collection of <see cref="InstanceSetting"/> using traditional WebApi.
    /// </summary>
    internal class WebApiInstanceSettingsRetriever : IInstanceSettingRetriever
    {
        private readonly IServiceFactory serviceFactory;
        private readonly RelativityConnectionInfo connectionInfo;
        private readonly ITransferLog transferLog;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebApiInstanceSettingsRetriever" /> class.
        /// </summary>
        /// <param name="serviceFactory">The service factory.</param>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="transferLog">The transfer log.</param>
        public WebApiInstanceSettingsRetriever(IServiceFactory serviceFactory, RelativityConnectionInfo connectionInfo, ITransferLog transferLog)
        {
            this.transferLog = transferLog;
            this.connectionInfo = connectionInfo;
            this.serviceFactory = serviceFactory;
        }

        /// <inheritdoc />
        public async Task<IEnumerable<InstanceSetting>> GetAllAsync(CancellationToken token)
        {
            using (var cacheRepository = new MemoryCacheRepository(TransferCache.Default))
            {
                string key = CoreMemoryCacheKeys.CreateInstanceSettingsKey(this.connectionInfo.Host);

                // The cached value is the List built by GetAllFromRelativityAsync, so it is read
                // back with that same concrete type.
                IEnumerable<InstanceSetting> instanceSettings = cacheRepository.SelectByKey<List<InstanceSetting>>(key);
                if (instanceSettings != null)
                {
                    return instanceSettings;
                }

                // On a cache miss the settings are fetched; if fetching throws, nothing reaches
                // the cache.
                instanceSettings = await GetAllFromRelativityAsync(token).ConfigureAwait(false);

                // Upsert runs only after a successful fetch, so later calls for this host read
                // from the cache.
                cacheRepository.Upsert(key, instanceSettings);
                return instanceSettings;
            }
        }

        private async Task<IEnumerable<InstanceSetting>> GetAllFromRelativityAsync(CancellationToken token)
        {
            // Copying into a new List gives the concrete type that the cache lookup in GetAllAsync
            // reads back.
            List<InstanceSetting> instanceSettings = new List<InstanceSetting>();
            var clientConfiguration = new ClientConfiguration();
            // The Relativity manager is built from the user manager; the nested using blocks
            // dispose the Relativity manager before the user manager.
            using (IUserManagerService userManager = this.serviceFactory.CreateUserManagerService(clientConfiguration))
            using (IRelativityManagerService relativityManager = this.serviceFactory.CreateRelativityManagerService(userManager, clientConfiguration))
            {
                this.transferLog.LogDebug("Preparing to retrieve instance settings from the '{Host}' Relativity server...", this.connectionInfo.Host);
                // Login happens on the user manager before the query issued through the Relativity
                // manager created from it.
                userManager.Login();
                IEnumerable<InstanceSetting> instanceSettingsList = await relativityManager.GetInstanceSettingsAsync(token).ConfigureAwait(false);
                instanceSettings.AddRange(instanceSettingsList);
                this.transferLog.LogDebug("Successfully retrieved {Count} instance settings from the '{Host}' Relativity server.", instanceSettings.Count, this.connectionInfo.Host);
            }

            return instanceSettings;
        }

        /// <inheritdoc />
        public async Task<InstanceSetting> GetSingleAsync(string section, string name, CancellationToken token)
        {
            // A single lookup loads all settings, usually from the cache, then scans them.
            IEnumerable<InstanceSetting> instanceSettings = await this.GetAllAsync(token).ConfigureAwait(false);
            // Ordinal ignore-case comparison lets "relativity.datatransfer" match
            // "Relativity.DataTransfer"; the first match wins and null is returned when none
            // matches.
            return instanceSettings.FirstOrDefault(x => 0 == string.Compare(x.Section, section, System.StringComparison.OrdinalIgnoreCase) &&
                                                        0 == string.Compare(x.Name, name, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
