using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Relativity.Kepler.Services;
using Relativity.Kepler.Services.Audit;

using Relativity.Services.Field;
using Relativity.Services.PivotProfile;


namespace Relativity.Services.Pivot
{
	/// <summary>
	/// Used to configure Pivot for display
	/// </summary>
	[WebService("Pivot Manager")]
	[ServiceAudience(Audience.Private)]
	public interface IPivotManager : IDisposable
	{
		/// <summary>
		/// Provides an instance of the result of the Pivot
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="settings">All settings for the pivot operation</param>
		/// <returns>
		/// instance of the PivotResultSet type
		/// </returns>
		Task<PivotResultSet> ExecuteAsync(int workspaceId, PivotSettings settings);


		/// <summary>
		/// Provides an instance of the result of the Pivot
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="settings">All settings for the pivot operation</param>
		/// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
		/// <returns>
		/// instance of the PivotResultSet type
		/// </returns>
		Task<PivotResultSet> ExecuteAsync(int workspaceId, PivotSettings settings, CancellationToken cancel); 


		/// <summary>
		/// Provides an instance of the result of the Pivot
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="settings">All settings for the pivot operation</param>
		/// <param name="progress">An IProgress object for updating the UI. Pass the IProgress object that will be updated during the long running operation.</param>
		/// <returns>
		/// instance of the PivotResultSet type
		/// </returns>
		Task<PivotResultSet> ExecuteAsync(int workspaceId, PivotSettings settings, IProgress<string> progress);


		/// <summary>
		/// Provides an instance of the result of the Pivot
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="settings">All settings for the pivot operation</param>
		/// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
		/// <param name="progress">An IProgress object for updating the UI. Pass the IProgress object that will be updated during the long running operation.</param>
		/// <returns>
		/// instance of the PivotResultSet type
		/// </returns>
		Task<PivotResultSet> ExecuteAsync(int workspaceId, PivotSettings settings, CancellationToken cancel, IProgress<string> progress);


		/// <summary>
		/// Exports the Pivot
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="dashboard">Dashboard type instance from which query parameters are retrieved</param>
		/// <param name="objectSetQuery">Object for querying</param>
		/// <returns>An instance of the PivotExportResult type</returns>
		Task<PivotExportResult> ExecuteExportAsync(int workspaceId, Dashboard dashboard, Query objectSetQuery);


		/// <summary>
		/// Exports the Pivot
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="dashboard">Dashboard type instance from which query parameters are retrieved</param>
		/// <param name="objectSetQuery">Object for querying</param>
		/// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
		/// <returns>An instance of the PivotExportResult type</returns>
		Task<PivotExportResult> ExecuteExportAsync(int workspaceId, Dashboard dashboard, Query objectSetQuery, CancellationToken cancel);


		/// <summary>
		/// Exports the Pivot
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="dashboard">Dashboard type instance from which query parameters are retrieved</param>
		/// <param name="objectSetQuery">Object for querying</param>
		/// <param name="progress">An IProgress object for updating the UI. Pass the IProgress object that will be updated during the long running operation.</param>
		/// <returns>An instance of the PivotExportResult type</returns>
		Task<PivotExportResult> ExecuteExportAsync(int workspaceId, Dashboard dashboard, Query objectSetQuery, IProgress<string> progress);


		/// <summary>
		/// Exports the Pivot
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="dashboard">Dashboard type instance from which query parameters are retrieved</param>
		/// <param name="objectSetQuery">Object for querying</param>
		/// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
		/// <param name="progress">An IProgress object for updating the UI. Pass the IProgress object that will be updated during the long running operation.</param>
		/// <returns>An instance of the PivotExportResult type</returns>
		Task<PivotExportResult> ExecuteExportAsync(int workspaceId, Dashboard dashboard, Query objectSetQuery, CancellationToken cancel, IProgress<string> progress);


		/// <summary>
		/// Executes the Pivot
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="pivotProfileId">artifact ID of the Profile</param>
		/// <param name="objectSetQuery">Object for querying</param>
		/// <returns>An instance of the PivotResultSet type</returns>
		Task<PivotResultSet> ExecutePivotProfileAsync(int workspaceId, int pivotProfileId, Query objectSetQuery);


		/// <summary>
		/// Executes the PivotProfile
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="pivotProfileId">artifact ID of the Profile</param>
		/// <param name="objectSetQuery">Object for querying</param>
		/// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
		/// <returns>An instance of the PivotResultSet type</returns>
        Task<PivotResultSet> ExecutePivotProfileAsync(int workspaceId, int pivotProfileId, Query objectSetQuery, CancellationToken cancel); 


		/// <summary>
		/// Executes the PivotProfile
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="pivotProfileId">artifact ID of the Profile</param>
		/// <param name="objectSetQuery">Object for querying</param>
		/// <param name="progress">An IProgress object for updating the UI. Pass the IProgress object that will be updated during the long running operation.</param>
		/// <returns>An instance of the PivotResultSet type</returns>
		Task<PivotResultSet> ExecutePivotProfileAsync(int workspaceId, int pivotProfileId, Query objectSetQuery, IProgress<string> progress);


		/// <summary>
		/// Executes the PivotProfile
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="pivotProfileId">artifact ID of the Profile</param>
		/// <param name="objectSetQuery">Object for querying</param>
		/// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
		/// <param name="progress">An IProgress object for updating the UI. Pass the IProgress object that will be updated during the long running operation.</param>
		/// <returns>An instance of the PivotResultSet type</returns>
		Task<PivotResultSet> ExecutePivotProfileAsync(int workspaceId, int pivotProfileId, Query objectSetQuery, CancellationToken cancel, IProgress<string> progress);



		/// <summary>
		/// Fields used for field grouping
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="artifactTypeId">type instance on which the pivot will operate</param>
		/// <returns>
		/// collection of the FieldRef type
		/// </returns>
		Task<List<FieldRef>> GetFieldsForGroupByAsync(int workspaceId, int artifactTypeId);


		/// <summary>
		/// Retrieves FieldRef values for fields that can be used to pivot on.
		/// </summary>	
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="artifactTypeId">type instance on which the call will operate</param>
		/// <returns>An instance of List{FieldRef}</returns>
		Task<List<FieldRef>> GetFieldsForPivotOnAsync(int workspaceId, int artifactTypeId);

		/// <summary>
		/// Updates a PivotProfile
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="profile">The profile to modify (must contain Identifier information)</param>
		/// <returns>An instance of the PivotProfileRef</returns>
		Task<PivotProfileRef> UpdateProfileAsync(int workspaceId, PivotProfileRef profile);

		/// <summary>
		/// Creates a PivotProfile
		/// </summary>
		/// <param name="workspaceId">workspace in which to perform the pivot</param>
		/// <param name="profile">The profile to create</param>
		/// <returns>An instance of the PivotProfileRef</returns>
		Task<PivotProfileRef> CreateProfileAsync(int workspaceId, PivotProfileRef profile);	
	}	
}
