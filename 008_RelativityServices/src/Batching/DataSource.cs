using System.ServiceModel;
using Relativity.Services;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Batching
{
		/// <summary>
		/// Utilized to identify the specific data source behind the batch set
		/// </summary>
	public class DataSource
	{
			/// <summary>
			/// Gets or sets the object ID.
			/// </summary>
		public int ArtifactID { get; set; }
			/// <summary>
			/// Gets or sets a boolean value indicating if the Artifact is accessible to the current user
			/// </summary>
		public bool IsSecured { get; set; }
			/// <summary>
			/// Gets or sets the Name for the object.
			/// </summary>
		public string Name { get; set; }
	}
}
