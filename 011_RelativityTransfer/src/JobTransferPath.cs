namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Represents a job transfer path.
	/// </summary>
	public class JobTransferPath
	{
		#region Constructors

		/// <summary> Initializes a new instance of the <see cref="JobTransferPath"/> class.
		/// </summary>
		public JobTransferPath()
		{
			// A new instance starts with no path and status None. The path must be assigned before
			// progress updates dereference it.
			this.BytesTransferred = 0;
			this.Checksum = null;
			this.EndTime = null;
			this.Index = 0;
			this.Path = null;
			this.RetryCount = 0;
			this.StartTime = null;
			this.Status = TransferPathStatus.None;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the bytes transferred.
		/// </summary>
		public long BytesTransferred { get; set; }

		/// <summary>
		/// Gets or sets the checksum.
		/// </summary>
		public string Checksum { get; set; }

		/// <summary>
		/// Gets or sets the end time.
		/// </summary>
		public DateTime? EndTime { get; set; }

		/// <summary>
		/// Gets or sets the index.
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// Gets or sets the path.
		/// </summary>
		public TransferPath Path { get; set; }

		/// <summary>
		/// Gets or sets the retry count.
		/// </summary>
		public int RetryCount { get; set; }

		/// <summary>
		/// Gets or sets the start time.
		/// </summary>
		public DateTime? StartTime { get; set; }

		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		public TransferPathStatus Status { get; set; }
		#endregion
	}
}
