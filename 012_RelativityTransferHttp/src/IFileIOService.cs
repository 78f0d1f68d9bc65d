namespace Relativity.Transfer.Http
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Interface that defines the contract for the file IO service in Kepler
    /// </summary>
    internal interface IFileIoService : IDisposable
    {
        /// <summary>
        /// Gets or sets the number of times to attempt connecting to the API.
        /// </summary>
        int MaxRetryAttempts { get; set; }

        /// <summary>
        /// Gets or sets the timeout in seconds to wait for the API to respond.
        /// </summary>
        double TimeoutSeconds { get; set; }

        /// <summary>
        /// Get the size of the repository space for a workspace/case you wish to export to.
        /// </summary>
        /// <param name="workspaceId">
        /// workspace id (also the control number of the case)
        /// </param>
        /// <param name="token">The cancellation token.</param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        Task<string[][]> GetDefaultRepositorySpaceReportAsync(int workspaceId, CancellationToken token);

        /// <summary>
        /// Populate the content of a SOAP file object in Relativity.
        /// </summary>
        /// <param name="workspaceId">The id of the workspace.</param>
        /// <param name="data">The binary data for the file.</param>
        /// <param name="targetPath">The path to where the file will be saved.</param>
        /// <param name="fileName">The name of the saved file.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns>The response to the request.</returns>
        Task<IoResponse> BeginFillAsync(int workspaceId, byte[] data, string targetPath, string fileName, CancellationToken token);

        /// <summary>
        /// Used to update a large file (binary) in Relativity. It builds a request header and attempts
        /// to write the request to the specified Web API URI. Waits for a response or timeout.
        /// </summary>
        /// <param name="workspaceId">The workspace with which to associate the file. Here only for OAI Import, available to all other imports.</param>
        /// <param name="data">Data content in bytes</param>
        /// <param name="targetPath">Will be serialized and used for file path searching</param>
        /// <param name="fileName">Will be serialized and used for file name searching</param>
        /// <param name="token">A cancellation token</param>
        /// <returns>The id of the populated file.</returns>
        Task<IoResponse> FileFillAsync(int workspaceId, byte[] data, string targetPath, string fileName, CancellationToken token);

        /// <summary>
        /// Delete the content of a SOAP file object in Relativity and all referenced data
        /// such as metadata and guid lookup entries. Does not delete the object itself.
        /// </summary>
        /// <param name="workspaceId">The cased id to remove from.</param>
        /// <param name="targetPath">The document storage path for the file.</param>
        /// <param name="fileGuid">The file guid created during upload.</param>
        /// <param name="token">A cancellation token.</param>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        Task RemoveFillAsync(int workspaceId, string targetPath, string fileGuid, CancellationToken token);

        /// <summary>
        /// Deletes a specific transient copy of a file (created when you begin a fill). Used to cancel a file transfer job when all you have is the relativity
        /// file GUID and the workspace (case) ID. This will attempt to query for a file with the specified GUID and delete it, removing all referenced records including
        /// any guid lookups and the overflow entries created as a result of the file upload.
        /// </summary>
        /// <param name="workspaceId">The relativity workspace ID of the case to delete the transient record from.</param>
        /// <param name="fileGuid">The relativity GUID of the uploaded transient file (string.Empty if the file guid is not known).</param>
        /// <param name="token">A cancellation token.</param>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        Task RemoveTempFile(int workspaceId, string fileGuid, CancellationToken token);

        /// <summary>
        /// The download file async.
        /// </summary>
        /// <param name="targetFile">
        /// The target file.
        /// </param>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="token">
        /// The token.
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/> representing the asynchronous operation.
        /// </returns>
        Task DownloadFileAsync(string targetFile, TransferPath path, CancellationToken token, IProgress<LargeFileProgressEventArgs> progress);
    }
}
