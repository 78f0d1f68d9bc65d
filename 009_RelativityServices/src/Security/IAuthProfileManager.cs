/*
 * Declares an internal Kepler web service contract for reading the global authentication profile
 * and saving an AuthProfile.
 */
namespace Relativity.Services.Security
{
	using System;
	using System.Threading.Tasks;
	using Relativity.Kepler.Services;
	using Relativity.Services.Security.Models;

	[WebService("Auth Profile Manager")]
	[ServiceAudience(Audience.Internal)]
	public interface IAuthProfileManager : IDisposable
	{
		Task<AuthProfile> GetGlobalProfileAsync();

		Task SaveProfileAsync(AuthProfile profile);
	}
}
