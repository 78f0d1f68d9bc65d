/*
 * Declares an internal Kepler web service with create, read, update and delete operations for
 * federated instances.
 */
namespace Relativity.Services.Security
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using Relativity.Kepler.Services;
	using Relativity.Services.Security.Models;

	[WebService(@"Federated Instance Manager")]
	[ServiceAudience(Audience.Internal)]
	public interface IFederatedInstanceManager : IDisposable
	{
		Task<IReadOnlyCollection<FederatedInstance>> ReadAllAsync();

		/// <summary>
		/// Read and delete identify an instance by name, while create and update pass the full
		/// object.
		/// </summary>
		Task<FederatedInstance> ReadAsync(string name);

		Task CreateAsync(FederatedInstance instance);

		Task UpdateAsync(FederatedInstance instance);

		Task DeleteAsync(string name);
	}
}
