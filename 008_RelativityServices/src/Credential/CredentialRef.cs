using System.ServiceModel;
using Relativity.Services;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Credential
{
		/// <summary>
		/// Used as a reference to Credential. Contains basic information about the object.
		/// </summary>
	public class CredentialRef
	{
			/// <summary>
			/// Initializes a new instance of the <see cref="CredentialRef" /> class.
			/// </summary>
		public CredentialRef()
		{
		}

			/// <summary>
			/// Initializes a new instance of the <see cref="CredentialRef" /> class with a specific artifact id.
			/// </summary>
			/// <param name="artifactID">Desired artifact id</param>
		public CredentialRef(int artifactID)
		{
			// Name stays null here and has to be set separately when it is needed.
			this.ArtifactID = artifactID;
		}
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
