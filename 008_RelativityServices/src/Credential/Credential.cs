using System;
using System.Collections.Generic;
using System.ServiceModel;
using Relativity.Kepler.Services;
using Relativity.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.Credential
{
		/// <summary>
		/// Used as a response for retrieval of an object or objects.  Contains basic information about the object as well as all of the properties for that object.
		/// </summary>
	public class Credential : CredentialRef
	{
			/// <summary>
			/// Initializes a new instance of the <see cref="Credential" /> class.
			/// </summary>
		public Credential() : base()
		{
			// Both references start as empty objects with ArtifactID 0, so reading them never hits
			// null, but an unset value looks like id 0 rather than missing.
			this.CredentialType = new ChoiceRef();
			// A credential with no parent therefore still carries a CredentialRef, not null.
			this.ParentCredential = new CredentialRef();
		}
			/// <summary>
			/// Gets or sets the values for a given Credential
			/// </summary>
		public Dictionary<string, string> SecretValues { get; set; }
			/// <summary>
			/// Gets or sets the Secret ID for the Credential
			/// </summary>
		public string SecretID { get; set; }
			/// <summary>
			/// Gets or sets the Parent for the Credential
			/// </summary>
		public CredentialRef ParentCredential { get; set; }
			/// <summary>
			/// Gets or sets the Type of the Credential
			/// </summary>
		public ChoiceRef CredentialType { get; set; }
		/// <summary>
		/// Gets the user that created the object in the workspace.
		/// </summary>
		public UserRef SystemCreatedBy { get; set; }
		/// <summary>
		/// Gets the date when the object was created in the workspace.
		/// </summary>
		public System.DateTime SystemCreatedOn { get; set; }
		/// <summary>
		/// Gets the user who modified the object.
		/// </summary>
		public UserRef SystemLastModifiedBy { get; set; }
		/// <summary>
		/// Gets the date when the object was last modified in the workspace.
		/// </summary>
		public System.DateTime SystemLastModifiedOn { get; set; }

		/// <summary>Gets or sets the Keywords for the object.</summary>
		public string Keywords { get; set; }
		/// <summary>Gets or sets the Notes for the object.</summary>
		public string Notes { get; set; }
	}
}
