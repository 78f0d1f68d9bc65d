using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Relativity.Kepler.Services;
using Relativity.Services.DataContracts.DTOs;
using Relativity.Services.Field;
using Relativity.Services.ObjectTypeReference;
using Relativity.Services.Objects.Models;
using Relativity.Services.Objects.Models.WebContent;

namespace Relativity.Services.Objects
{
    /// <summary>
    /// Provides methods for performing CRUD operations on the Relativity Objects.
    /// </summary>
    [WebService("Object Manager")]
    [ServiceAudience(Audience.Private)]
    public interface IObjectManager : IDisposable
    {
        #region QUERY

        /// <summary>
        /// Finds single or multiple artifacts based on provided workspace ID, object type and query settings.
        /// </summary>
        /// <param name="workspaceID">The sourceWorkspace identifier.</param>
        /// <param name="artifactType">The object type ref.</param>
        /// <param name="query">The request.</param>
        /// <param name="start">The start.</param>
        /// <param name="length">The length.</param>
        /// <returns>Requested retrieval results.</returns>
        [HttpPost]
        [Route("~/workspaces/{workspaceID:int}/objects/query")]
        Task<ObjectQueryResultSet> QueryAsync(int workspaceID, ObjectTypeRef artifactType, Models.Query query, int start, int length);

        /// <summary>
        /// Finds single or multiple artifacts based on provided workspace ID, object type and query settings.
        /// Provides a means to send an IProgress instance that will allow progress to be reported
        /// </summary>
        /// <param name="workspaceID">The sourceWorkspace identifier.</param>
        /// <param name="artifactType">The object type ref.</param>
        /// <param name="query">The request.</param>
        /// <param name="start">The start.</param>
        /// <param name="length">The length.</param>
        /// <param name="progress">An IProgress object for updating the progress bar in the console</param>
        /// <returns>Requested retrieval results.</returns>
        [HttpPost]
        [Route("~/workspaces/{workspaceID:int}/objects/query/progress")]
        Task<ObjectQueryResultSet> QueryAsync(int workspaceID, ObjectTypeRef artifactType, Models.Query query, int start, int length,
            IProgress<ProgressReport> progress);

        /// <summary>
        /// Finds single or multiple artifacts based on provided workspace ID, object type and query settings.
        /// Provides cancellable and progress operation support.
        /// </summary>
        /// <param name="workspaceID">The sourceWorkspace identifier.</param>
        /// <param name="artifactType">The object type ref.</param>
        /// <param name="query">The request.</param>
        /// <param name="start">The start.</param>
        /// <param name="length">The length.</param>
        /// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
        /// <param name="progress">An IProgress object for updating the progress bar in the console</param>
        /// <returns>Requested retrieval results.</returns>
        [HttpPost]
        [Route("~/workspaces/{workspaceID:int}/objects/query/cancellableandprogress")]
        Task<ObjectQueryResultSet> QueryAsync(int workspaceID, ObjectTypeRef artifactType, Models.Query query, int start, int length,
            CancellationToken cancel,IProgress<ProgressReport> progress);
        #endregion
        
        #region Update
        /// <summary>
        /// Updates the specified object in the provided context.
        /// </summary>
        /// <param name="workspaceID">WorkspaceID where object resides.</param>
        /// <param name="objectID">RDO ArtifactID.</param>
        /// <param name="relativityObject">RelativityObject containing updated field values.</param>
        /// <param name="callingContext">Source of the calling context and page mode.</param>
        /// <remarks>Changes are not saved when Saved is false in provided source context.</remarks>
        [HttpPost]
        [Route("~/workspaces/{workspaceID:int}/objects/{objectID:int}")]
        Task<ObjectUpdateResult> UpdateAsync(int workspaceID, Int32 objectID, Services.Objects.Models.RelativityObject relativityObject, CallingContext callingContext);
        #endregion

        #region Read
        /// <summary>
        /// Reads a single object.
        /// </summary>
        /// <param name="workspaceID">Destination workspace identifier.</param>
        /// <param name="objectID">The artifact identifier of the object being requested.</param>
        /// <param name="fieldRefs">The fields actually being requested.</param>
        /// <param name="callingContext">Where we are pulling the data from, for instance, a tab or a layout.</param>
        [HttpPost]
        [Route("~/workspaces/{workspaceID:int}/objects/{objectID:int}/read")]
        Task<ObjectReadResult> ReadSingleAsync(Int32 workspaceID, Int32 objectID, IEnumerable<FieldRef> fieldRefs, CallingContext callingContext);
        
        /// <summary>
        /// Reads a single object.
        /// </summary>
        /// <param name="workspaceID">Destination workspace identifier.</param>
        /// <param name="objectGuid">The object identifier of the object being requested.</param>
        /// <param name="fieldRefs">The fields actually being requested.</param>
        /// <param name="callingContext">Where we are pulling the data from, for instance, a tab or a layout.</param>
        [HttpPost]
        [Route("~/workspaces/{workspaceID:int}/objects/{objectGuid:guid}/read")]
        Task<ObjectReadResult> ReadSingleAsync(int workspaceID, Guid objectGuid, IEnumerable<FieldRef> fieldRefs, CallingContext callingContext);
        #endregion

        #region Delete

        /// <summary>
        /// Deletes a single object.
        /// </summary>
        /// <param name="workspaceID">Destination workspace identifier.</param>
        /// <param name="relativityObjectRef">
        /// The relativity object that is being deleted.
        /// It can either be referenced by a GUID or an artifactID.
        /// </param>
        /// <param name="callingContext">Where we are pulling the data from, for instance, a tab or a layout.</param>
        [HttpDelete]
        [Route("~/workspaces/{workspaceID:int}/objects")]
        Task<ObjectDeleteResult> DeleteSingleAsync(Int32 workspaceID, RelativityObjectRef relativityObjectRef, CallingContext callingContext);

        /// <summary>
        /// Deletes a single object.
        /// </summary>
        /// <param name="workspaceID">Destination workspace identifier.</param>
        /// <param name="relativityObjectRef">
        /// The relativity object that is being deleted.
        /// It can either be referenced by a GUID or an artifactID.
        /// </param>
        /// <param name="callingContext">Where we are pulling the data from, for instance, a tab or a layout.</param>
        /// <param name="cancel">A CancellationToken to monitor the operation. Pass the token to TrySetCanceled to update the task.</param>
        /// <param name="progress">An IProgress object for updating the progress bar in the caller implementing this interface</param>
        [HttpDelete]
        [Route("~/workspaces/{workspaceID:int}/objects/cancellableandprogress")]
        Task<ObjectDeleteResult> DeleteSingleAsync(Int32 workspaceID, RelativityObjectRef relativityObjectRef, CallingContext callingContext, CancellationToken cancel, IProgress<DeleteProcessStateProgress> progress);
        #endregion

        #region Create

        /// <summary>
        ///     Creates a new object.
        /// </summary>
        /// <param name="workspaceID">Destination workspace identifier.</param>
        /// <param name="relativityObject">The relativity object.</param>
        /// <param name="callingContext">Source of the creation and the context.</param>
        /// <remarks>Changes are not saved when Saved is false in provided source context.</remarks>
        [HttpPost]
        [Route("~/workspaces/{workspaceID:int}/objects/create")]
        Task<ObjectCreateResult> CreateSingleAsync(int workspaceID, RelativityObject relativityObject, CallingContext callingContext);

        #endregion
    }
}
