using System;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents a path transfer result.
	/// </summary>
	public class TransferPathResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TransferPathResult"/> class.
		/// </summary>
		public TransferPathResult()
		{
			// Checksum, Message and TargetFile start as empty strings rather than null. Path and
			// both times stay null until set, and Status starts at None. TargetFile can only be
			// set from inside this assembly.
			this.BytesTransferred = 0;
			this.Checksum = string.Empty;
			this.Completed = false;
			this.EndTime = null;
			this.Message = string.Empty;
			this.Path = null;
			this.Status = TransferPathStatus.None;
			this.StartTime = null;
			this.TargetFile = string.Empty;
		}

		/// <summary>
		/// Gets or sets the total bytes transferred for this <see cref="TransferPath"/> object.
		/// </summary>
		/// <value>Total bytes transferred.</value>
		public long BytesTransferred { get; set; }

		/// <summary>
		/// Gets or sets the checksum of the file.
		/// </summary>
		/// <value>The checksum.</value>
		public string Checksum { get; set; }

		/// <summary>
		/// <c>true</c> if the transfer has completed; otherwise <c>false</c>.
		/// </summary>
		/// <value>Completion state.</value>
		public bool Completed { get; set; }

		/// <summary>
		/// Gets or sets the end time of the specified <see cref="TransferPath"/> object.
		/// </summary>
		/// <value>The end time.</value>
		public DateTime? EndTime { get; set; }

		/// <summary>
		/// Gets or sets a result message.
		/// </summary>
		/// <value>Message from a transfer.</value>
		public string Message { get; set; }

		/// <summary>
		/// Gets or sets the path being transferred.
		/// </summary>
		/// <value>Transfer path.</value>
		public TransferPath Path { get; set; }

		/// <summary>
		/// Gets or sets the status of the <see cref="TransferPath"/>.
		/// </summary>
		/// <value>Status.</value>
		public TransferPathStatus Status { get; set; }

		/// <summary>
		/// Gets or sets the start time of the specified <see cref="TransferPath"/> object.
		/// </summary>
		/// <value>Start time.</value>
		public DateTime? StartTime { get; set; }

		/// <summary>
		/// Gets the target file path.
		/// </summary>
		/// <value>The target file.</value>
		public string TargetFile { get; internal set; }
	}
}
