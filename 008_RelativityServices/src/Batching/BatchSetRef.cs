using System.ServiceModel;
using Relativity.Services;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Batching
{
		/// <summary>
		/// Used as a reference to BatchSet. Contains basic information about the object.
		/// </summary>
	public class BatchSetRef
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
