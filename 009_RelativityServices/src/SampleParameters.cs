namespace Relativity.Services
{
    /// <summary>
    /// Parameters to apply to the sample
    /// </summary>
    public class SampleParameters
    {
        /// <summary>
        /// Gets or sets the guid token to use an existing sample
        /// </summary>
        public System.Guid ExistingToken { get; set; }
        
        /// <summary>
        /// Gets or sets the maximum allowed error in the sample result
        /// </summary>
        public decimal MarginOfError { get; set; }

        /// <summary>
        /// Gets or sets the percentage of certainty in the accuracy of the sample calculation
        /// </summary>
        public decimal ConfidenceLevel { get; set; }

        /// <summary>
        /// Gets or sets the sample size
        /// </summary>
        public int FixedSampleSize { get; set; }

        /// <summary>
        /// Gets or sets the sample percentage
        /// </summary>
        public decimal SamplingPercentage { get; set; }

        /// <summary>
        /// Leaves every property at its type default. Callers set whichever sampling options apply,
        /// and nothing here validates ranges or combinations.
        /// </summary>
        public SampleParameters()
        {
        }
    }
}
