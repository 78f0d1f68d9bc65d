using Newtonsoft.Json;

namespace Relativity.Transfer.Dto
{
	/// <summary>
	/// A DTO object for Aspera server and node.
	/// </summary>
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	internal sealed class AsperaCredentialsDto
	{
		/// <summary>
		/// The JSON key differs from the property name; renaming the property does not change the
		/// wire format.
		/// </summary>
		[JsonProperty(PropertyName = "AsperaCredential")]
		public CredentialDto TransferCredential { get; set; }

		/// <summary>
		/// Serialized under "AsperaNodeCredential", not the property name.
		/// </summary>
		[JsonProperty(PropertyName = "AsperaNodeCredential")]
		public CredentialDto NodeCredential { get; set; }
	}
}
