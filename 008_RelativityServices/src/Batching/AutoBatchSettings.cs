using System.ServiceModel;
using Relativity.Services;

namespace Relativity.Services.Batching
{
		/// <summary>
		/// Contains values for Auto-Batching settings.
		/// </summary>
	public class AutoBatchSettings
	{
			/// <summary>
			/// Size of smallest batch to be created by Auto-Batching
			/// </summary>
		public int MinimumBatchSize { get; set; }
			/// <summary>
			/// Gets or sets the time in minutes between auto-batching attempts
			/// </summary>
		public int AutoCreateRateInMinutes { get; set; }
	}
}
