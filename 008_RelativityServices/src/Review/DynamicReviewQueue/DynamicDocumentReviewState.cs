using System;
using System.ServiceModel;

namespace Relativity.Services.Review.DynamicReviewQueue
{
		/// <summary>
		/// Captures the current state of the reviewer
		/// </summary>
	public class DynamicDocumentReviewState : ReviewerStatus
	{
			/// <summary>
			/// Gets or sets assigned document.
			/// </summary>
		public Nullable<int> AssignedDocumentArtifactID { get; set; }
			/// <summary>
			/// Gets or sets the dynamic review status artifact id.
			/// </summary>
		public int DynamicReviewStatusID { get; set; }
			/// <summary>
			/// Gets or sets the Dynamic Review Status Choice's name.
			/// </summary>
		public string StatusName { get; set; }
	}
}
