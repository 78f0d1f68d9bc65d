/*
 * Declares an internal Kepler web service for OAuth2 clients, which are identified by a string ID
 * when read, deleted or given a new secret.
 */
namespace Relativity.Services.Security
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using Relativity.Kepler.Services;
	using Relativity.Services.Security.Models;

	[WebService(@"OAuth2 Client Manager")]
	[ServiceAudience(Audience.Internal)]
	public interface IOAuth2ClientManager : IDisposable
	{
		Task<List<OAuth2Client>> ReadAllAsync();

		Task<OAuth2Client> ReadAsync(string id);

		/// <summary>
		/// Creates a client from individual settings, and contextUser may be null; the other
		/// overload takes a whole client object.
		/// </summary>
		Task<OAuth2Client> CreateAsync(
			string name,
			OAuth2Flow flow,
			IEnumerable<Uri> redirectUris,
			int? contextUser);

		Task<OAuth2Client> CreateAsync(OAuth2Client newClient);

		Task SaveAsync(OAuth2Client client);

		Task DeleteAsync(string id);

		Task<string> RegenerateSecretAsync(string id);
	}
}
