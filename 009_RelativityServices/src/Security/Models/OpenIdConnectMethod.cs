/*
 * Names an OpenID Connect provider, with a subject and an enabled flag.
 */
namespace Relativity.Services.Security.Models
{
	public class OpenIdConnectMethod
	{
		public string ProviderName { get; set; }
		public string Subject { get; set; }
		public bool IsEnabled { get; set; }
	}
}
