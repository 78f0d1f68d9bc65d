/*
 * Declares a public Kepler web service that returns the home menu model and takes no arguments.
 */
namespace Relativity.Services.Security
{
	using System;
	using System.Threading.Tasks;

	using Relativity.Kepler.Services;
	using Relativity.Services.Security.Models;

	[WebService(@"Home Menu Manager")]
	[ServiceAudience(Audience.Public)]
	public interface IHomeMenuManager : IDisposable
	{
		Task<HomeMenuModel> GetHomeMenuAsync();
	}
}
