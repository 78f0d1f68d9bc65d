namespace Relativity.Services.Security.Models
{
	using System.ComponentModel;

	/// <summary>
	/// Enumeration for all possible authentication providers.
	/// </summary>
	public enum ProviderType
	{
		/// <summary>
		/// No specified provider
		/// </summary>
		[Description("None")]
		None,

		/// <summary>
		/// Active Directory with username and password provider
		/// </summary>
		[Description("Active Directory")]
		ActiveDirectory,

		/// <summary>
		/// Client certificates provider
		/// </summary>
		[Description("Client Certificate")]
		ClientCertificate,

		/// <summary>
		/// Integrated Windows Authentication
		/// </summary>
		[Description("Integrated Authentication")]
		IntegratedAuthentication,

		/// <summary>
		/// Username and password provider
		/// </summary>
		[Description("Password")]
		Password,

		/// <summary>
		/// RSA provider
		/// </summary>
		[Description("RSA")]
		RSA,

		/// <summary>
		/// OpenID Connect protocol
		/// </summary>
		[Description("OpenID Connect")]
		OpenIDConnect,

		/// <summary>
		/// SAML 2 protocol
		/// </summary>
		[Description("SAML2")]
		SAML2
	}
}
