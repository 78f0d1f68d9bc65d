/*
 * SAML2 provider settings: name, description, enabled flag, issuer, audience, redirect URI,
 * certificate text and subject claim type.
 */
using System;

namespace Relativity.Services.Security.Models
{
	public class SAML2Provider
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public bool IsEnabled { get; set; }
		public string Issuer { get; set; }
		public string Audience { get; set; }
		public Uri RedirectUri { get; set; }
		public string Certificate { get; set; }
		public string SubjectClaimType { get; set; }
	}
}
