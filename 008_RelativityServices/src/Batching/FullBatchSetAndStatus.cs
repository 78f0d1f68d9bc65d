using System;
using System.ServiceModel;

namespace Relativity.Services.Batching
{
	/// <summary>
	/// Object used to reveal the status of the batch set and auto-batching status.
	/// </summary>
	public class FullBatchSetAndStatus
	{
		/// <summary>
		/// Gets or sets BatchSet object containing configuration of auto-batch (after successfully overwriting it)
		/// </summary>
		public BatchSet BatchSet { get; set; }
		
		/// <summary>
		/// Gets or sets Auto Batch status object associated with the given BatchSet (BatchSet object)
		/// </summary>
		public AutoBatchProgress AutoBatchStatus { get; set; }
	}
}
