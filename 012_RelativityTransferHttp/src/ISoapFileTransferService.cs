namespace Relativity.Transfer.Http
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Interface for SoapFileTransferService which contains the functionality for uploading and downloading large files
    /// in Relativity for a workspace.
    /// </summary>
    internal interface ISoapFileTransferService : IDisposable
    {
        /// <summary>
        /// Need to call this to initialize the session.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Login", Justification = "Keeping name consistent.")]
        void Login();

        /// <summary>
        /// Delete a temp file record in the SQL database.
        /// </summary>
        /// <param name="workspaceId">The relativity workspace ID of the case to delete the transient record from.</param>
        /// <param name="fileGuid">The relativity GUID of the uploaded transient file (string.Empty if the file guid is not known).</param>
        /// <param name="token">A cancellation token.</param>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        Task RemoveTempFile(int workspaceId, string fileGuid, CancellationToken token);

        /// <summary>
        /// Asynchronously uploads a file to the given workspace ID from the given source path to the given destination path.
        /// </summary>
        /// <param name="path">The transfer path containing the source and destination for the transfer.</param>
        /// <param name="token">A cancellation token.</param>
        /// <param name="progress">The progress object to raise progress events to.</param>
        /// <returns>A <see cref="Task{TransferPathResult}"/> representing the asynchronous operation. This task will contain the transfer result upon completion.</returns>
        Task<TransferPathResult> UploadAsync(TransferPath path, CancellationToken token, IProgress<LargeFileProgressEventArgs> progress);

        /// <summary>
        /// Asynchronously downloads a file from the given workspace ID and file guid to the given destination path.
        /// </summary>
        /// <param name="path">The transfer path containing the source and destination for the transfer.</param>
        /// <param name="token">A cancellation token.</param>
        /// <param name="progress">The progress object to raise progress events to.</param>
        /// <returns>A <see cref="Task{TransferPathResult}"/> representing the asynchronous operation. This task will contain the transfer result upon completion.</returns>
        Task<TransferPathResult> DownloadAsync(TransferPath path, CancellationToken token, IProgress<LargeFileProgressEventArgs> progress);

        /// <summary>
        /// Gets a report of the amount of space available in the default repository for the given workspace.
        /// </summary>
        /// <param name="workspaceId">The relativity workspace ID.</param>
        /// <param name="token">A cancellation token.</param>
        /// <returns>The amount of disk space available in the default repository for the given workspace as a string.</returns>
        Task<string> GetDiskSpaceReportAsync(int workspaceId, CancellationToken token);
    }
}
