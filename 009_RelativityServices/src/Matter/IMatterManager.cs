using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.Client;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace Relativity.Services.Matter
{
	/// <summary>
	/// Provides methods for performing CRUD operations on the Matter Service.
	/// Methods of the IMatterManager will generally only be used by or on behalf of a user possessing the "Production Admin" or "Production User" permission.
	/// The Matter type is generally what a user thinks of as a "Matter".
	/// The MatterSearch type is just the Relativity.Core.Search for Matter artifacts.
	/// </summary>
	[WebService("Matter Manager")]
	[ServiceAudience(Audience.Private)]
	public interface IMatterManager : System.IDisposable
	{
		/// <summary>
		/// Used to create a single instance of the Matter type.
		/// Assuming the new instances is created correctly, the return is the value of the new instance's ArtifactID field.
		/// Any corresponding events for the type of new instance created are launched before the return.
		/// </summary>
		/// <param name="matterDTO">The new instance of the Matter DTO to be created.</param>
		/// <returns>Returns the ArtifactId of the newly created Matter.</returns>
		Task<int> CreateSingleAsync(Matter matterDTO);

		/// <summary>
		/// Retrieve Matter as specified in the Query.
		/// If the parameter for Start in the Query is invalid (does not point to a valid artifact type instance in Relativity) then an InvalidWorkspaceTypeIDException will be thrown.
		/// If there are no matching instances of Matter then the returned MarterQueryResultSet will be an empty MatterQueryResultSet.
		/// </summary>		
		/// <param name="query">The Query that is to be used for locating the Matter.</param>
		/// <returns>Returns a queryResultSet containing the Matter as specified in the Query.</returns>
		Task<MatterQueryResultSet> QueryAsync(Services.Query query);

		/// <summary>
		/// Retrieve Matter as specified in the Query.
		/// If the parameter for Start in the Query is invalid (does not point to a valid artifact type instance in Relativity) then an InvalidWorkspaceTypeIDException will be thrown.
		/// If there are no matching instances of Matter then the returned MarterQueryResultSet will be an empty MatterQueryResultSet.
		/// </summary>		
		/// <param name="query">The Query that is to be used for locating the Matter.</param>
		/// <param name="length">The number of results that the query will return in each batch as its result set.</param>
		/// <returns>Returns a queryResultSet containing the Matter as specified in the Query.</returns>
		Task<MatterQueryResultSet> QueryAsync(Services.Query query, int length);
		
		/// <summary>
		/// Retrieves a subset of all Matter based upon the query.
		/// The actual subset returned may differ based upon frailties with the system from which the query was launched.
		/// </summary>		
		/// <param name="queryToken">The query identifier.</param>
		/// <param name="start">The 1-based offset from which results are to be returned.</param>
		/// <param name="length">The number of results to be returned.</param>
		/// <returns>Returns a subset of all Matter as specified in the query.</returns>
		Task<MatterQueryResultSet> QuerySubsetAsync(string queryToken, int start, int length);

		/// <summary>
		/// Retrieves data for a single instance of the Matter type.
		/// </summary>
		/// <param name="matterArtifactID">The ArtifactID of the Matter DTO to retrieve.</param>
		/// <returns>Returns a Matter DTO containing the retrieved worspace data.</returns>
		Task<Matter> ReadSingleAsync(int matterArtifactID);
		
		/// <summary>
		/// Deletes a single instance of the Matter DTO from the database.
		/// Any corresponding events for the type of new instance created are launched before the return.
		/// </summary>
		/// <param name="matterArtifactID">The Artifact ID of the Matter to delete.</param>		
		Task DeleteSingleAsync(int matterArtifactID);

		/// <summary>
		/// Used to update a single instance of a Matter type.
		/// Any corresponding events for the type of new instance created are launched before the return.
		/// </summary>
		/// <param name="matterDTO">The Matter DTO that contains the values used to perform the update and any key field used to specify which instance to update.</param>
		Task UpdateSingleAsync(Matter matterDTO);

		/// <summary>
		/// Retrieves a list of the possible workspace status choices for a Matter.
		/// </summary>
		/// <returns>Returns a list of ChoiceRef, each item corresponding to a status choice.</returns>
		Task<List<ChoiceRef>> GetStatusChoicesForMatterAsync();

		/// <summary>
		/// Retrieves a list of the potential clients related to a Matter.
		/// </summary>
		/// <returns>Returns a list of ClientRef, each item corresponding to a client.</returns>
		Task<List<ClientRef>> GetClientsForMatterAsync();
	}
}
