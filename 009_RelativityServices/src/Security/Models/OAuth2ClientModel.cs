/*
 * OAuth2 client registration data, plus a helper that turns a flow's description text into its
 * OAuth2Flow value. Redirect URIs and scopes start as empty lists. Scopes can only be replaced
 * inside the class, so callers add to it in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Relativity.Services.Security.Models
{
	public class OAuth2Client
	{
		public OAuth2Client()
		{
			RedirectUris = new List<Uri>();
			Scopes = new List<string>();
		}

		public int AccessTokenLifetimeInMinutes { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public bool Enabled { get; set; }
		public OAuth2Flow Flow { get; set; }
		public string Id { get; set; }
		public bool IsSystem { get; set; }
		public IList<Uri> RedirectUris { get; set; }
		public string Secret { get; set; }

		public IList<string> Scopes { get; private set; }
		public int? ContextUser { get; set; }

		/// <summary>
		/// Value equality across every property. Both lists must hold equal items in the same
		/// order, and SequenceEqual throws if either RedirectUris is null. Objects of different
		/// runtime types, subclasses included, never compare equal.
		/// </summary>
		public override bool Equals(Object obj)
		{
			bool eq = true;

			if (obj == null || this.GetType() != obj.GetType())
				return false;

			OAuth2Client other = (OAuth2Client) obj;

			eq = eq && other.AccessTokenLifetimeInMinutes == this.AccessTokenLifetimeInMinutes;
			eq = eq && other.Description == this.Description;
			eq = eq && other.Enabled == this.Enabled;
			eq = eq && other.Flow == this.Flow;
			eq = eq && other.Id == this.Id;
			eq = eq && other.IsSystem == this.IsSystem;
			eq = eq && other.Name == this.Name;
			eq = eq && other.Secret == this.Secret;
			eq = eq && other.ContextUser == this.ContextUser;
			eq = eq && Enumerable.SequenceEqual(other.RedirectUris, this.RedirectUris);
			eq = eq && Enumerable.SequenceEqual(other.Scopes, this.Scopes);

			return eq;
		}
	}

	public static class OAuth2FlowHelper
	{
		/// <summary>
		/// Matching is exact and case-sensitive; any other text, null included, throws.
		/// </summary>
		public static OAuth2Flow GetOAuth2FlowByDescription(string description)
		{
			switch (description)
			{
				case "Implicit":
					return OAuth2Flow.Implicit;
				case "Code":
					return OAuth2Flow.Code;
				case "Client Credentials":
					return OAuth2Flow.ClientCredentials;
				case "Resource Owner":
					return OAuth2Flow.ResourceOwner;
				default:
					throw new Exception("Invalid OAuth2Flow");
			}
		}
	}
}
