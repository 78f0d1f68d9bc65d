/*
 * Names a SAML2 provider, with a subject and an enabled flag.
 */
namespace Relativity.Services.Security.Models
{
	public class SAML2Method
	{
		public string ProviderName { get; set; }
		public string Subject { get; set; }
		public bool IsEnabled { get; set; }
	}
}
