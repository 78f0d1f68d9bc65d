using System;
using System.ServiceModel;
using Relativity.Kepler.Services;
using Relativity.Services;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Agent
{
		/// <summary>
		/// Used as a reference to Agent. Contains basic information about the object.
		/// </summary>
	public class AgentRef
	{
			/// <summary>
			/// Initializes a new instance of the <see cref="AgentRef" /> class.
			/// </summary>
		public AgentRef()
		{
		}

			/// <summary>
			/// Initializes a new instance of the <see cref="AgentRef" /> class with a specific artifact id
			/// </summary>
			/// <param name="artifactID">Desired artifact id</param>
		public AgentRef(int artifactID)
		{
			// Only the id is set here; the other Agent values come from their own DataLocation
			// mappings on the ExtendedAgent columns.
			this.ArtifactID = artifactID;
		}
			/// <summary>Gets or sets the Object ID .</summary>
			[DataLocation("ExtendedAgent", "ArtifactID",
			"ArtifactID", FieldType.WholeNumber,
			(int)ArtifactType.Agent, "", "", "",
			"ArtifactID")]
		public int ArtifactID { get; set; }
	}
}
