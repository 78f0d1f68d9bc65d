using System.Threading;
using System.Threading.Tasks;
using Relativity.Kepler.Services;
using Relativity.Services.Batching;
using Relativity.Services.Result;
using System;
using System.Net;

namespace Relativity.Services.Review
{
    using Relativity.Services.DataContracts.DTOs;

    /// <summary>
    /// Provides methods for working with and retrieving information about batch sets.
    /// </summary>
    [WebService("BatchSetManager")]
    [ServiceAudience(Audience.Private)]
    public interface IBatchingManager : IDisposable
    {
        #region CreateBatchSet

        /// <summary>
        /// Used to create a single instance of a batch set.
        /// </summary>
        /// <param name="workspaceId">ArtifactID of the Workspace to retrieve BatchSet data from.</param>
        /// <param name="batchSet">The new instance of the BatchSet to be created.</param>
        /// <returns>Returns the new batch set.</returns>
        [HttpPost]
        [Route("~/workspaces/{workspaceId:int}/batching/CreateBatchSet")]
        [HttpSuccessStatusCode(HttpStatusCode.Created)]
        Task<BatchSet> CreateBatchSetAsync(int workspaceId, BatchSet batchSet);

        #endregion

        #region UpdateBatchSet

        /// <summary>
        /// Used to update a single instance of a batchSet in the database.
        /// </summary>
        /// <param name="workspaceId">ArtifactID of the Workspace to update the BatchSet on.</param>
        /// <param name="batchSet">The BatchSet to update.</param>
        /// <returns>the updated BatchSet</returns>
        [HttpPost]
        [Route("~/workspaces/{workspaceId:int}/batching/UpdateBatchSet")]
        [HttpSuccessStatusCode(HttpStatusCode.OK)]
        Task<BatchSet> UpdateBatchSetAsync(int workspaceId, BatchSet batchSet);

        #endregion

        #region Read

        /// <summary>
        /// Retrieves data for a single instance of the BatchSet type.
        /// </summary>
        /// <param name="workspaceId">ArtifactID of the Workspace to retrieve BatchSet data from.</param>
        /// <param name="batchSetArtifactID">The Artifact ID of the BatchSet to read.</param>
        /// <returns>the batch set</returns>
        [HttpGet]
        [Route("~/workspaces/{workspaceId:int}/batching/ReadSimple/{batchSetArtifactID:int}")]
        [HttpSuccessStatusCode(HttpStatusCode.OK)]
        Task<BatchSet> ReadSimpleAsync(int workspaceId, int batchSetArtifactID);

        #endregion

        #region ReadFull

        /// <summary>
        /// Retrieves batch data for a single instance of the BatchSet type.
        /// </summary>
        /// <param name="workspaceId">ArtifactID of the Workspace to retrieve BatchSet data from.</param>
        /// <param name="batchSetArtifactID">The Artifact ID of the BatchSet to read.</param>
        /// <returns>the batch set</returns>
        [HttpGet]
        [Route("~/workspaces/{workspaceId:int}/batching/ReadFull/{batchSetArtifactID:int}")]
        [HttpSuccessStatusCode(HttpStatusCode.OK)]
        Task<FullBatchSetAndStatus> ReadFullAsync(int workspaceId, int batchSetArtifactID);

        #endregion

        #region Status

        /// <summary>
        /// Retrieves the status of automatic batch creation for the specified batchSet.
        /// </summary>
        /// <param name="workspaceId">ArtifactID of the Workspace to retrieve BatchSet data from.</param>
        /// <param name="batchSetArtifactID">The ArtifactID of the BatchSet for which the status will be retrieved.</param>
        /// <returns>the status of automatic batch creation</returns>
        [HttpGet]
        [Route("~/workspaces/{workspaceId:int}/batching/GetAutoBatchStatus/{batchSetArtifactID:int}")]
        [HttpSuccessStatusCode(HttpStatusCode.OK)]
        Task<AutoBatchProgress> GetAutoBatchStatusAsync(int workspaceId, int batchSetArtifactID);

        #endregion

        #region CreateBatches

        /// <summary>
        /// Used to create batches for a single instance of the BatchSet type.
        /// This method creates the structure of batches in a batch set and
        /// queues a process to apply the batch set to the documents contributing
        /// to the batch set.
        /// </summary>
        /// <param name="workspaceId">ArtifactID of the Workspace to retrieve BatchSet data from.</param>
        /// <param name="batchSetArtifactID">ArtifactID of the BatchSet to invoke</param>
        /// <param name="progress">An IProgress object for updating the UI.</param>
        /// <returns>A BatchProcessResult</returns>
        /// <remarks>
        /// Although this method currently does not support cancellation, the method can be cancelled by using the 
        /// Relativity.Batching.GetQueryResultStatusMethod on the underlying BatchProcess object.
        /// </remarks>
        [HttpPost]
        [Route("~/workspaces/{workspaceId:int}/batching/CreateBatches/{batchSetArtifactID:int}")]
        [HttpSuccessStatusCode(HttpStatusCode.OK)]
        Task<BatchProcessResult> CreateBatchesAsync(int workspaceId, int batchSetArtifactID, IProgress<ProgressReport> progress);

        #endregion

        #region PurgeBatches

        /// <summary>
        /// Used to remove batches from a single instance of the BatchSet type.
        /// This method does not remove all batches. If the automatic batch creation
        /// is set on the batch set, this method will leave the last batch.
        /// </summary>
        /// <param name="workspaceId">ArtifactID of the Workspace to retrieve BatchSet data from.</param>
        /// <param name="batchSetArtifactID">ArtifactID of the BatchSet to invoke</param>
        /// <param name="progress">An IProgress object for updating the UI.</param>
        /// <returns>A BatchProcessResult</returns>
        [HttpPost]
        [Route("~/workspaces/{workspaceId:int}/batching/PurgeBatches/{batchSetArtifactID:int}")]
        [HttpSuccessStatusCode(HttpStatusCode.OK)]
        Task<BatchProcessResult> PurgeBatchesAsync(int workspaceId, int batchSetArtifactID, IProgress<ProgressReport> progress);

        #endregion

        #region DeleteBatchSet

        /// <summary>
        /// Used to remove a single instance of the BatchSet type and queue
        /// a process to remove the associations of the batches with their documents.
        /// </summary>
        /// <param name="workspaceId">ArtifactID of the Workspace to retrieve BatchSet data from.</param>
        /// <param name="batchSetArtifactID">ArtifactID of the BatchSet to invoke</param>
        /// <param name="cancel">Cancels the action. It gets passed to the process that queries and invokes docs</param>
        /// <param name="progress">An IProgress object for updating the UI.</param>
        /// <returns>A MassProcessResultSetBase</returns>
        [HttpPost]
        [Route("~/workspaces/{workspaceId:int}/batching/DeleteBatchSet/{batchSetArtifactID:int}/cancellableandprogress")]
        [HttpSuccessStatusCode(HttpStatusCode.OK)]
        Task<MassProcessResultSetBase> DeleteBatchSetAsync(int workspaceId, int batchSetArtifactID, CancellationToken cancel, IProgress<ProgressReport> progress);

        #endregion
    }
}
