/*
 * Checks that a client's minimum and target data rates are non-negative and that the minimum does
 * not exceed the instance-wide maximum from global settings, throwing ArgumentOutOfRangeException
 * at the first failed check. The configuration overload only passes the two rates on and changes
 * nothing.
 */
namespace Relativity.Transfer.Validator
{
	using System;
	using System.Globalization;

	using Relativity.Transfer.Resources;

	internal sealed class TargetRateValidator : ITargetRateValidator
	{
		private readonly IGlobalInstanceSettings instanceSettings;
		private readonly ITransferLog logger;

		public TargetRateValidator(IGlobalInstanceSettings globalInstanceSettings, ITransferLog log)
		{
			this.logger = log;
			this.instanceSettings = globalInstanceSettings;
		}

		public void Validate(ClientConfiguration configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}

			this.Validate(configuration.MinDataRateMbps, configuration.TargetDataRateMbps);
		}

		public void Validate(int minRateMbps, int targetRateMbps)
		{
			if (minRateMbps < 0)
			{
				throw new ArgumentOutOfRangeException(CoreStrings.MinDataRateBelowZeroExceptionMessage);
			}

			if (targetRateMbps < 0)
			{
				throw new ArgumentOutOfRangeException(CoreStrings.TargetDataRateBelowZeroExceptionMessage);
			}

			// Blocks on the settings lookup; only the minimum rate is compared with the maximum
			// here, not the target rate.
			var max = this.instanceSettings.GetMaxAllowedTargetDataRateMbpsAsync().Result;
			if (max != null)
			{
				// it can not be lower than minimum rate or transferring will never get a chance to start
				if (minRateMbps > max)
				{
					var message = string.Format(CultureInfo.CurrentCulture, CoreStrings.MinDataRateOverMaxAllowedValueExceptionMessage, max);
					throw new ArgumentOutOfRangeException(message);
				}
			}
			else
			{
				// With no maximum configured, any non-negative minimum passes and only a warning
				// is logged.
				this.logger.LogWarning("Max allowed target data rate is not set. Client data transfer rate is unlimited.");
			}
		}
	}
}
