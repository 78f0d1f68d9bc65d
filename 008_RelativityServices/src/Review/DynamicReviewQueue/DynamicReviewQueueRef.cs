using System.ServiceModel;
using Relativity.Services;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Review.DynamicReviewQueue
{
		/// <summary>
		/// Used as a reference to DynamicReviewQueue. Contains basic information about the object.
		/// </summary>
	public class DynamicReviewQueueRef
	{
			/// <summary>
			/// Gets or sets the object ID.
			/// </summary>
		public int ArtifactID { get; set; }
			/// <summary>
			/// Gets or sets the Name for the object.
			/// </summary>
		public string Name { get; set; }
	}
}
