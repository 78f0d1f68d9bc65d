namespace Relativity.Services.Security
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using Relativity.Kepler.Services;
	using Relativity.Services.Security.Models;

	/// <summary>
	/// Service contract for the authentication provider types offered for sign-in.
	/// </summary>
	[WebService(@"Auth Provider Type Manager")]
	[ServiceAudience(Audience.Internal)]
	public interface IAuthProviderTypeManager : IDisposable
	{
		/// <summary>
		/// Reads every provider type; types are addressed by name elsewhere in this contract, since
		/// no ID is exposed.
		/// </summary>
		Task<IEnumerable<AuthProviderType>> ReadAllAsync();

		/// <summary>
		/// Reads an <see cref="AuthProviderType"/> by its name.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>A task yielding an <see cref="AuthProviderType"/> object.</returns>
		Task<AuthProviderType> ReadAsync(string name);

		/// <summary>
		/// Updates a single <see cref="AuthProviderType"/> object. <see cref="AuthProviderType"/> objects
		/// may only have their isEnabled field updated.
		/// </summary>
		/// <param name="name">The name of the auth provider type.</param>
		/// <param name="isEnabled">The new status.</param>
		/// <returns>An empty <see cref="Task"/> object.</returns>
		Task UpdateAsync(string name, bool isEnabled);
	}
}
