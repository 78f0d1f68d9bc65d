using System.Collections.Generic;
using System.Threading.Tasks;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.Client;

namespace Relativity.Services.Client
{
	/// <summary>
	/// Interface to client manager
	/// </summary>
	[WebService("Client Manager")]
	[ServiceAudience(Audience.Public)]
	public interface IClientManager : System.IDisposable
	{
		/// <summary>
		/// Creates a client and returns its artifact id.
		/// </summary>
		/// <param name="clientDTO">Client DTO.</param>
		/// <returns>Returns a new client artifact id.</returns>
		Task<int> CreateSingleAsync(Client clientDTO);

		/// <summary>
		/// Queries clients by given criteria.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <returns>A set of Clients identified by the query.</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: none. Fields that can only be used in the fields parameter of QueryRequest: none. Fields that can only be used in the condition parameter of QueryRequest: none.</remarks>
		Task<ClientQueryResultSet> QueryAsync(Relativity.Services.Query query);

		/// <summary>
		/// Queries clients by given criteria.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="length">Length of data to return.</param>
		/// <returns>A set of Clients identified by the query.</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: none. Fields that can only be used in the fields parameter of QueryRequest: none. Fields that can only be used in the condition parameter of QueryRequest: none.</remarks>
		Task<ClientQueryResultSet> QueryAsync(Relativity.Services.Query query, int length);

		/// <summary>
		/// Retrieves subset of results.
		/// </summary>
		Task<ClientQueryResultSet> QuerySubsetAsync(string queryToken, int start, int length);

		/// <summary>
		/// Reads the client by id from the provided workspace.
		/// </summary>
		/// <param name="clientArtifactID">Client's artifact ID.</param>
		/// <returns>The client that was requested by artifact id.</returns>
		Task<Client> ReadSingleAsync(int clientArtifactID);

		/// <summary>
		/// Deletes the client by artifact id from the provided workspace.
		/// </summary>
		/// <param name="clientArtifactID"> The artifact identifier.</param>
		Task DeleteSingleAsync(int clientArtifactID);

		/// <summary>
		/// Updates the client.
		/// </summary>
		/// <param name="clientDTO">Client value object.</param>
		Task UpdateSingleAsync(Client clientDTO);

		/// <summary>
		/// Gets status choices(client statuses).
		/// </summary>
		/// <returns>List of choice references.</returns>
		/// <remarks>Fields that can only be used in the sort parameter of QueryRequest: none. Fields that can only be used in the fields parameter of QueryRequest: none. Fields that can only be used in the condition parameter of QueryRequest: Workspace, CaseAdmin.</remarks>
		Task<List<ChoiceRef>> GetStatusChoicesForClientAsync();
	}
}
