using System;
using System.Linq;
using System.ServiceModel;

namespace Relativity.Services.Batching
{
	/// <summary>
	///     Used as a response for retrieval of an object or objects
	/// </summary>
	public class AutoBatchProgress
	{
		/// <summary>
		///     Gets or sets the number of document to be batched by auto-batching.
		/// </summary>
		public int? DocumentsToBeBatched { get; set; }

		/// <summary>
		///     Gets or sets last reported error if there is error occurred.
		///     Is populated if error occurred, otherwise it's null.
		/// </summary>
		public string LastReportedError { get; set; }

		/// <summary>
		///     Gets or sets last successful run of auto-batching.
		///     Is populated if last successful run happened, otherwise it's null.
		/// </summary>
		public DateTime? LastSuccessfulRun { get; set; }

		/// <summary>
		///     Gets or sets current status of auto-batching.
		/// </summary>
		public ProgressStatus? Status { get; set; }

		/// <summary>
		///     Status of auto-batching.
		/// </summary>
		public enum ProgressStatus
		{
			/// <summary>
			///     Empty initial state (without any auto-batching configured)
			/// </summary>
			None = 0,

			/// <summary>
			///     Auto-batching is configured, but didn't run yet
			/// </summary>
			Pending = 1,

			/// <summary>
			///     Auto-batching is currently running
			/// </summary>
			Processing = 2,

			/// <summary>
			///     Auto-batching was completed with an error.
			///     This happens for example when auto-batching is removed from somewhere
			///     (if you remove Relativity Batching feature, auto-batching will fail and its status will be Error.
			/// </summary>
			Error = 3
		}
	}
}
