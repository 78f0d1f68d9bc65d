using System;

namespace Relativity.Services.DataContracts.DTOs.Support
{
		/// <summary>
		///     Parameters used for sampling
		/// </summary>
	public class SampleParameters
	{
			/// <summary>
			///     Used for persisting sample parameters.
			/// </summary>
		public Guid ExistingToken { get; set; }

			/// <summary>
			///     Used for random and fixed sample size.
			/// </summary>
		public decimal MarginOfError { get; set; }

			/// <summary>
			///     Used for random and fixed sample size.
			/// </summary>
		public decimal ConfidenceLevel { get; set; }

			/// <summary>
			///     Used for fixed.
			/// </summary>
		public int FixedSampleSize { get; set; }

			/// <summary>
			///     Used for random.
			/// </summary>
		public decimal SamplingPercentage { get; set; }

			/// <summary>
			///     Initializes a new instance of the <see cref="SampleParameters" /> class.
			/// </summary>
		public SampleParameters()
		{
		}
	}
}
