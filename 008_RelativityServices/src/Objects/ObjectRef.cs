using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Relativity.Services.Objects
{
			/// <summary>
			/// Used as a reference to Object.  Contains a basic information about the object.
			/// </summary>
	public class ObjectRef
	{
			/// <summary>
			/// Gets or sets the object ID.
			/// </summary>
		public int ArtifactID { get; set; }
			/// <summary>
			/// Gets or sets the artifact GUIDs.
			/// </summary>
		public List<Guid> ArtifactGuids { get; set; }
			/// <summary>
			/// Gets or sets the artifact type ID.
			/// </summary>
		public int ArtifactTypeID { get; set; }
			/// <summary>
			/// Gets or sets the Name for the object.
			/// </summary>
		public string Name { get; set; }
	}
}
