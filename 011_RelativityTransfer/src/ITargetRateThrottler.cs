namespace Relativity.Transfer
{
    /// <summary>
    /// Defines a service for throttling target rates based on internal rate maximiums.
    /// </summary>
    public interface ITargetRateThrottler
    {
        /// <summary>
        /// Throttles <see cref="ClientConfiguration.TargetDataRateMbps"/> to the max allowed, if the throttling feature is enabled.
        /// </summary>
        /// <param name="configuration">The configuration whose <see cref="ClientConfiguration.TargetDataRateMbps"/> value will be throttled, if the throttling feature is enabled.</param>
        void ThrottleToMaxAllowedValue(ClientConfiguration configuration);

        /// <summary>
        /// Throttles <paramref name="targetRateMbps"/> to the max allowed, if the throttling feature is enabled.
        /// </summary>
        /// <param name="targetRateMbps">The data rate that will be throttled, if the throttling feature is enabled.</param>
		/// <returns>The throttled target data rate.</returns>
		int ThrottleToMaxAllowedValue(int targetRateMbps);
    }
}
