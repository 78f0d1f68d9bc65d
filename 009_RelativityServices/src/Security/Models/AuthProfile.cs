/*
 * Authentication profile for a site, with its URI, a global flag, a description and one settings
 * object per provider kind. OpenID Connect and SAML2 are lists because a profile may hold several
 * of each.
 */
using System;
using System.Collections.Generic;

namespace Relativity.Services.Security.Models
{
	public class AuthProfile
	{
		/// <summary>
		/// The lists start empty; the single-provider properties stay null until set.
		/// </summary>
		public AuthProfile()
		{
			OpenIdConnectProviders = new List<OpenIDConnectProvider>();
			SAML2Providers = new List<SAML2Provider>();
		}

		public int Id { get; set; }
		public Uri SiteUri { set; get; }
		public bool IsGlobal { set; get; }
		public string Description { get; set; }

		public PasswordProvider Password { get; set; }

		public IntegratedAuthenticationProvider IntegratedAuthentication { get; set; }
		public ActiveDirectoryProvider ActiveDirectory { get; set; }
		public ClientCertificateProvider ClientCertificate { get; set; }
		public RSAProvider RSA { get; set; }
		public List<OpenIDConnectProvider> OpenIdConnectProviders { get; set; }
		public List<SAML2Provider> SAML2Providers { get; set; }
	}
}
