using System;
using System.ServiceModel;
using Relativity.Services;
using Relativity.Kepler.Services;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Review.DynamicReviewQueue
{
		/// <summary>
		/// Used as a response for retrieval of an object or objects.  Contains basic information about the object as well as all of the properties for that object.
		/// </summary>
	public class DynamicReviewQueue : DynamicReviewQueueRef
	{
			/// <summary>
			/// Backing Dynamic Review ID
			/// </summary>
		public int DynamicReviewID { get; set; }
			/// <summary>
			/// Current Review Field
			/// </summary>
		public Nullable<int> ReviewFieldArtifactID { get; set; }
			/// <summary>
			/// Gets or sets the dynamic review status artifact id.
			/// </summary>
		public int DynamicReviewStatusID { get; set; }
			/// <summary>
			/// Gets or sets the Dynamic Review Status Choice's name.
			/// </summary>
		public string StatusName { get; set; }
			/// <summary>
			/// Getts or sets the StatusCallbackUrl. This is the callback URL for the status poller.
			/// </summary>
		public string StatusCallbackUrl { get; set; }

	}
}
