/*
 * OpenID Connect provider settings: client id and secret, authority URI, flow, redirect URI,
 * subject claim type, and whether and with what caption it shows on the login page.
 */
using System;

namespace Relativity.Services.Security.Models
{
	public class OpenIDConnectProvider
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public bool IsEnabled { get; set; }
		public bool DisplayOnLoginPage { get; set; }
		public string Caption { get; set; }
		public string ClientId { get; set; }
		public string ClientSecret { get; set; }
		public Uri Authority { get; set; }
		public OAuth2Flow Flow { get; set; }
		public Uri RedirectUri { get; set; }
		public string SubjectClaimType { get; set; }
	}
}
