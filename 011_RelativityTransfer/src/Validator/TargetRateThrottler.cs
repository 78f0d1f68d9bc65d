/*
 * Caps a client's target data rate at the instance-wide maximum from global settings, logging a
 * warning when the value is lowered; the configuration overload writes the capped value back into
 * the configuration.
 */
namespace Relativity.Transfer.Validator
{
	using System;
	using System.Globalization;

	using Relativity.Transfer.Resources;

	internal class TargetRateThrottler : ITargetRateThrottler
	{
		private readonly IGlobalInstanceSettings instanceSettings;
		private readonly ITransferLog logger;

		public TargetRateThrottler(IGlobalInstanceSettings globalInstanceSettings, ITransferLog log)
		{
			this.logger = log;
			this.instanceSettings = globalInstanceSettings;
		}

		public void ThrottleToMaxAllowedValue(ClientConfiguration configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}

			configuration.TargetDataRateMbps = this.ThrottleToMaxAllowedValue(configuration.TargetDataRateMbps);
		}

		public int ThrottleToMaxAllowedValue(int targetRateMbps)
		{
			var max = this.instanceSettings.GetMaxAllowedTargetDataRateMbpsAsync().Result;
			// A null maximum means no cap, so the rate passes through; e.g. with a max of 100, a
			// target of 250 returns 100, while a target of exactly 100 is kept.
			if (max != null && targetRateMbps > max)
			{
				var message = string.Format(CultureInfo.CurrentCulture, CoreStrings.TargetDataRateOverMaxAllowedValueExceptionMessage, max);
				this.logger.LogWarning(message);
				return max.Value;
			}

			return targetRateMbps;
		}
	}
}
