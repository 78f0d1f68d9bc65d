using System;

namespace Relativity.Transfer
{
    /// <summary>
    /// The transfer progress event arguments.
    /// </summary>
    /// <seealso cref="EventArgs" />
    public class TransferPathProgressEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransferPathProgressEventArgs" /> class.
        /// </summary>
        /// <param name="request">
        ///     The transfer request.
        /// </param>
        /// <param name="path">
        ///     The completed path.
        /// </param>
        /// <param name="targetFile">
        ///     Local output or output path.
        /// </param>
        /// <param name="status">
        ///     The status of the path.
        /// </param>
        /// <param name="completed">
        ///     The path finished.
        /// </param>
        public TransferPathProgressEventArgs(ITransferRequest request, TransferPath path, string targetFile, TransferPathStatus status, bool completed) : this(request, path, targetFile, status, completed, null, null, 0, string.Empty)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransferPathProgressEventArgs" /> class.
        /// </summary>
        /// <param name="request">
        ///     The transfer request.
        /// </param>
        /// <param name="path">
        ///     The completed path.
        /// </param>
        /// <param name="targetFile">
        ///     Local output or output path.
        /// </param>
        /// <param name="status">
        ///     The status of the path.
        /// </param>
        /// <param name="completed">
        ///     The path finished.
        /// </param>
        /// <param name="startTime">
        ///     The statistics start time.
        /// </param>
        /// <param name="endTime">
        ///     The statistics end time.
        /// </param>
        /// <param name="bytesTransferred">
        /// The number of bytes uploaded.
        /// </param>
        public TransferPathProgressEventArgs(ITransferRequest request, TransferPath path, string targetFile, TransferPathStatus status, bool completed, DateTime? startTime, DateTime? endTime, long bytesTransferred)
            : this(request, path, targetFile, status, completed, startTime, endTime, bytesTransferred, string.Empty)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransferPathProgressEventArgs" /> class.
        /// </summary>
        /// <param name="request">
        ///     The transfer request.
        /// </param>
        /// <param name="path">
        ///     The map between where to copy source to target directories.
        /// </param>
        /// <param name="targetFile">
        ///     Local output or output path.
        /// </param>
        /// <param name="status">
        ///     The status of the path.
        /// </param>
        /// <param name="completed">
        ///     The path finished.
        /// </param>
        /// <param name="startTime">
        ///     The statistics start time.
        /// </param>
        /// <param name="endTime">
        ///     The statistics end time.
        /// </param>
        /// <param name="bytesTransferred">
        /// The number of bytes uploaded.
        /// </param>
        /// <param name="checksum">
        /// The file checksum.
        /// </param>
        public TransferPathProgressEventArgs(ITransferRequest request, TransferPath path, string targetFile, TransferPathStatus status, bool completed, DateTime? startTime, DateTime? endTime, long bytesTransferred, string checksum)
        {
            // Only request and path are required; a null target file or checksum passes through
            // unchanged.
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            // Byte counts and times are stored as given, with no range check, so zero or negative
            // byte counts are kept as they are.
            BytesTransferred = bytesTransferred;
            Checksum = checksum;
            Completed = completed;
            EndTime = endTime;
            Request = request;
            Path = path;
            StartTime = startTime;
            Status = status;
            TargetFile = targetFile;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The bytes transferred.
        /// </summary>
        public long BytesTransferred { get; }

        /// <summary>
        /// The file checksum.
        /// </summary>
        public string Checksum { get; }

        /// <summary>
        ///     True if the file is done transferring; otherwise, false.
        /// </summary>
        public bool Completed { get; }

        /// <summary>
        ///     The end time.
        /// </summary>
        public DateTime? EndTime { get; }

        /// <summary>
        ///     The source and target paths.
        /// </summary>
        public TransferPath Path { get; }

        /// <summary>
        ///     The transfer request.
        /// </summary>
        public ITransferRequest Request { get; }

        /// <summary>
        ///     The start time.
        /// </summary>
        public DateTime? StartTime { get; }

        /// <summary>
        ///     The status of the file being transferred.
        /// </summary>
        public TransferPathStatus Status { get; }

        /// <summary>
        ///     The local output or output path.
        /// </summary>
        public string TargetFile { get; internal set; }

        #endregion
    }
}
