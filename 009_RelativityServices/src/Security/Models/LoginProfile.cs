/*
 * Login methods configured for one user id: one object per single-instance method, plus lists of
 * OpenID Connect and SAML2 methods that each name their provider. The lists start empty, and the
 * other methods stay null until set.
 */
using System.Collections.Generic;

namespace Relativity.Services.Security.Models
{
	public class LoginProfile
	{
		public LoginProfile()
		{
			OpenIdConnectMethods = new List<OpenIdConnectMethod>();
			SAML2Methods = new List<SAML2Method>();
		}

		public int UserId { get; set; }
		public PasswordMethod Password { get; set; }

		public IntegratedAuthenticationMethod IntegratedAuthentication { get; set; }
		public ActiveDirectoryMethod ActiveDirectory { get; set; }
		public ClientCertificateMethod ClientCertificate { get; set; }
		public RSAMethod RSA { get; set; }
		public List<OpenIdConnectMethod> OpenIdConnectMethods { get; set; }
		public List<SAML2Method> SAML2Methods { get; set; }
	}
}
