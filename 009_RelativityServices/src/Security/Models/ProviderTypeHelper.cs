/*
 * Maps a provider's description text to its ProviderType with exact, case-sensitive matching.
 * Unknown text, null included, returns ProviderType.None instead of throwing, so a misspelled
 * description quietly becomes None.
 */
namespace Relativity.Services.Security.Models
{
	public static class ProviderTypeHelper
	{
		public static ProviderType GetProviderTypeByDescription(string description)
		{
			switch (description)
			{
				case "Active Directory":
					return ProviderType.ActiveDirectory;
				case "Client Certificate":
					return ProviderType.ClientCertificate;
				case "Integrated Authentication":
					return ProviderType.IntegratedAuthentication;
				case "Password":
					return ProviderType.Password;
				case "RSA":
					return ProviderType.RSA;
				case "OpenID Connect":
					return ProviderType.OpenIDConnect;
				case "SAML2":
					return ProviderType.SAML2;
				default:
					return ProviderType.None;
			}
		}
	}
}
