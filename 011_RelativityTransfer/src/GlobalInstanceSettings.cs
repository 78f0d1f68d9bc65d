using System;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
    /// <summary>
    /// Represents the instance setting service.
    /// </summary>
    internal class GlobalInstanceSettings : IGlobalInstanceSettings
    {
        private const string Section = "Relativity.DataTransfer";
        private const string MaxAllowedTargetDataRateSetting = "TapiMaxAllowedTargetDataRateMbps";
        private readonly IInstanceSettingService instanceSettingService;
        private readonly ITransferLog logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalInstanceSettings" /> class.
        /// </summary>
        /// <param name="instanceSettingService">The instance setting service.</param>
        /// <param name="logger">The logger.</param>
        public GlobalInstanceSettings(IInstanceSettingService instanceSettingService, ITransferLog logger)
        {
            if (instanceSettingService == null)
            {
                throw new ArgumentNullException(nameof(instanceSettingService));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            this.instanceSettingService = instanceSettingService;
            this.logger = logger;
        }

        /// <summary>
        /// Gets the maximum allowed target data rate in Mbps.
        /// </summary>
        /// <returns>Max allowed target Data Rate in Mbps. Can be <c>null</c> which means unlimited rate.</returns>
        public async Task<int?> GetMaxAllowedTargetDataRateMbpsAsync()
        {
            // Null means the transfer rate has no limit.
            int? unlimitedTransferRate = null;

            try
            {
                InstanceSetting instanceSetting = await this.instanceSettingService.GetSingleAsync(Section, MaxAllowedTargetDataRateSetting, CancellationToken.None).ConfigureAwait(false);
                if (instanceSetting == null)
                {
                    // A setting that does not exist also means no limit.
                    return unlimitedTransferRate;
                }

                // A value that does not parse as an integer, such as an empty string, falls
                // through to no limit.
                if (int.TryParse(instanceSetting.Value, out int maxTransferRate))
                {
                    return maxTransferRate;
                }
            }
            catch (Exception ex)
            {
                this.logger.LogError(ex, "Error while retrieving max allowed target data rate setting from Relativity. Max allowed target data rate for transfer set to unlimited.");
            }

            return unlimitedTransferRate;
        }
    }
}
