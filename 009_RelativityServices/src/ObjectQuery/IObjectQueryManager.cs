using Relativity.Kepler.Services;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Services.ObjectQuery
{
	using DataContracts.DTOs;
	using global::Relativity.Services.DataContracts.DTOs;
	using ObjectQuery;
	using System;

	/// <summary>
	/// An object query manager that allows clients to query items from Relativity using a defined set of objects.
	/// </summary>
	[WebService("Object Query Manager")]
	[ServiceAudience(Audience.Private)]
	public interface IObjectQueryManager : IDisposable
	{
		/// <inheritdoc cref="M:Relativity.Services.ObjectQuery.RdoQueryManager.QueryAsync(System.Int32,System.Int32,Relativity.Services.Query.Query,System.Int32,System.Int32,System.String,System.Threading.CancellationToken,System.IProgress{Relativity.Services.DataContracts.DTOs.ProgressReport})" />
		Task<ObjectQueryResultSet> QueryAsync(int workspaceId, int artifactTypeId, Query query, int start, int length, int[] includePermissions, string queryToken);

		/// <inheritdoc cref="M:Relativity.Services.ObjectQuery.RdoQueryManager.QueryAsync(System.Int32,System.Int32,Relativity.Services.Query.Query,System.Int32,System.Int32,System.String,System.Threading.CancellationToken,System.IProgress{Relativity.Services.DataContracts.DTOs.ProgressReport})" />
		Task<ObjectQueryResultSet> QueryAsync(int workspaceId, int artifactTypeId, Query query, int start, int length, int[] includePermissions, string queryToken, CancellationToken cancel);

		/// <inheritdoc cref="M:Relativity.Services.ObjectQuery.RdoQueryManager.QueryAsync(System.Int32,System.Int32,Relativity.Services.Query.Query,System.Int32,System.Int32,System.String,System.Threading.CancellationToken,System.IProgress{Relativity.Services.DataContracts.DTOs.ProgressReport})" />
		Task<ObjectQueryResultSet> QueryAsync(int workspaceId, int artifactTypeId, Query query, int start, int length, int[] includePermissions, string queryToken, IProgress<ProgressReport> progress);

		/// <summary>
		/// Performs the query against the specified object type.
		/// </summary>
		/// <param name="workspaceId">The workspace id.</param>
		/// <param name="artifactTypeId">The artifact type id.</param>
		/// <param name="query">The query.</param>
		/// <param name="start">The start.</param>
		/// <param name="length">The length.</param>
		/// <param name="includePermissions">An array of permission types to be returned.</param>
		/// <param name="queryToken">The query token.</param>
		/// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
		/// <param name="progress">An IProgress object for updating the UI.</param>
		Task<ObjectQueryResultSet> QueryAsync(int workspaceId, int artifactTypeId, Query query, int start, int length, int[] includePermissions, string queryToken, CancellationToken cancel, IProgress<ProgressReport> progress);

		/// <summary>
		/// Queries unique field values for an object type
		/// </summary>
		/// <param name="workspaceId">The workspace id</param>
		/// <param name="artifactTypeId">The artifact type id.</param>
		/// <param name="fieldName">Name of the field for which the unique values needs to be queried</param>
		/// <returns>
		/// An object <see cref="T:Relativity.Services.ObjectQuery.ObjectQueryUniqueFieldValuesResult" /> with all the unique field values
		/// </returns>
		Task<ObjectQueryUniqueFieldValuesResult> QueryUniqueFieldValuesAsync(int workspaceId, int artifactTypeId, string fieldName);

		/// <summary>
		/// Queries unique field values for an object type
		/// </summary>
		/// <param name="workspaceId">The workspace id</param>
		/// <param name="artifactTypeId">The artifact type id.</param>
		/// <param name="fieldName">Name of the field for which the unique values needs to be queried</param>
		/// <param name="cancel">cancellation token for the task</param>
		/// <returns>
		/// An object <see cref="T:Relativity.Services.ObjectQuery.ObjectQueryUniqueFieldValuesResult" /> with all the unique field values
		/// </returns>
		Task<ObjectQueryUniqueFieldValuesResult> QueryUniqueFieldValuesAsync(int workspaceId, int artifactTypeId, string fieldName, CancellationToken cancel);

		/// <summary>
		/// Queries unique field values for an object type
		/// </summary>
		/// <param name="workspaceId">The workspace id</param>
		/// <param name="artifactTypeId">The artifact type id.</param>
		/// <param name="fieldName">Name of the field for which the unique values needs to be queried</param>
		/// <param name="progress">An IProgress object for updating the UI.</param>
		/// <returns>
		/// An object <see cref="T:Relativity.Services.ObjectQuery.ObjectQueryUniqueFieldValuesResult" /> with all the unique field values
		/// </returns>
		Task<ObjectQueryUniqueFieldValuesResult> QueryUniqueFieldValuesAsync(int workspaceId, int artifactTypeId, string fieldName, IProgress<ProgressReport> progress);

		/// <summary>
		/// Queries unique values for a field
		/// </summary>
		/// <param name="workspaceId">The workspace id</param>
		/// <param name="artifactTypeId">The artifact type id.</param>
		/// <param name="fieldName">Name of the field for which the unique values needs to be queried</param>
		/// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
		/// <param name="progress">An IProgress object for updating the UI.</param>
		/// <returns>
		/// An object <see cref="T:Relativity.Services.ObjectQuery.ObjectQueryUniqueFieldValuesResult" /> with all the unique field values
		/// </returns>
		Task<ObjectQueryUniqueFieldValuesResult> QueryUniqueFieldValuesAsync(int workspaceId, int artifactTypeId, string fieldName, CancellationToken cancel, IProgress<ProgressReport> progress);
	}
}
