namespace Relativity.Services.Security.Models
{
	using System.ComponentModel;

	/// <summary>
	/// Enumeration for possible OAuth 2 workflows.
	/// </summary>
	public enum OAuth2Flow
	{
		/// <summary>
		/// Implicit workflow
		/// </summary>
		[Description("Implicit")]
		Implicit,

		/// <summary>
		/// Authorization Code workflow
		/// </summary>
		[Description("Code")]
		Code,

		/// <summary>
		/// Client Credentials workflow
		/// </summary>
		[Description("Client Credentials")]
		ClientCredentials,

		/// <summary>
		/// Resource Owner workflow
		/// </summary>
		[Description("Resource Owner")]
		ResourceOwner
	}
}
