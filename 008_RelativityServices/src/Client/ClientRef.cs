using System;
using System.ServiceModel;
using Relativity.Kepler.Services;
using Relativity.Services;

namespace Relativity.Services.Client
{
		/// <summary>
		/// Used as a reference to Client. Contains basic information about the Client.
		/// </summary>
	public class ClientRef
	{
			/// <summary>
			/// Initializes a new instance of the <see cref="ClientRef" /> class.
			/// </summary>
		public ClientRef()
		{
		}

			/// <summary>
			/// Initializes a new instance of the <see cref="ClientRef" /> class with a specific artifact id
			/// </summary>
			/// <param name="artifactID">Desired artifact id</param>
		public ClientRef(int artifactID)
		{
			// The constructor sets only the id. Name is mapped from its own column and stays null
			// until it is set or loaded.
			this.ArtifactID = artifactID;
		}
			/// <summary>Gets or sets the Object ID .</summary>
			[DataLocation("ExtendedClient", "ArtifactID",
			"ArtifactID", FieldType.WholeNumber,
			(int)ArtifactType.Client, "", "", "",
			"ArtifactID")]
		public int ArtifactID { get; set; }
			/// <summary>Gets or sets the Name for the object.</summary>
			[DataLocation("ExtendedClient", "Name",
			"Name", FieldType.FixedLengthText,
			(int)ArtifactType.Client, "", "", "",
			"Name")]
		public string Name { get; set; }
	}
}
