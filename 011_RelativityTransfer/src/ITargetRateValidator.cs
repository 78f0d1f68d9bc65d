namespace Relativity.Transfer
{
    /// <summary>
    /// Defines a service that validates configured target data rates and ensures they are high enough. Low target rates can 
    /// cause undesireable results on some machines, causing transfers to fail.
    /// </summary>
    public interface ITargetRateValidator
    {
        /// <summary>
        /// Determines if the target data rate is valid and contains a high enough value set, as determined by Relativity.
        /// </summary>
        /// <param name="minRateMbps">The data rate value most needed to transfer files efficiently for this machine.</param>
        /// <param name="targetRateMbps">The actual target data rate to use when transferring data.</param>
        void Validate(int minRateMbps, int targetRateMbps);

        /// <summary>
        /// Determines if the target data rate configuration value is valid and contains a high enough value set, as determined by Relativity.
        /// </summary>
        /// <param name="configuration">The configuration whose <see cref="ClientConfiguration.TargetDataRateMbps"/> value will be validated.</param>
        void Validate(ClientConfiguration configuration);
    }
}
