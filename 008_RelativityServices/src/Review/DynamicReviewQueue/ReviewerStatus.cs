using System.ServiceModel;
using Relativity.Services.Document;

namespace Relativity.Services.Review.DynamicReviewQueue
{
		/// <summary>
		/// Captures the current state of the reviewer
		/// </summary>
	public class ReviewerStatus
	{
			/// <summary>
			/// Identifies the item in queue for the user to review.
			/// </summary>
		public int DocumentReviewCount { get; set; }
			/// <summary>
			/// Identifies whether or not this user has access to the given queue.
			/// </summary>
		public bool UserHasAccess { get; set; }
	}
}
