namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Defines the contract for a transfer path within a job.
	/// </summary>
	public interface IJobTransferPath
	{
		/// <summary>
		/// Gets the number of bytes successfully transfered.
		/// </summary>
		long BytesTransferred { get; }

		/// <summary>
		/// Gets the checksum used to upload the item with external hint.
		/// </summary>
		string Checksum { get; }

		/// <summary>
		/// Gets the ending time for the path transfer.
		/// </summary>
		DateTime? EndTime { get; }

		/// <summary>
		/// Gets the index of the path within the transfer.
		/// </summary>
		int Index { get; }

		/// <summary>
		/// Gets the value defining the path being transfered.
		/// </summary>
		TransferPath Path { get; }

		/// <summary>
		/// Gets or sets the number of times a transfer has been inserted back into the queue.
		/// </summary>
		int RetryCount { get; set; }

		/// <summary>
		/// Gets the starting time for the path transfer.
		/// </summary>
		DateTime? StartTime { get; }

		/// <summary>
		/// Gets or sets the status of the path's transfer.
		/// </summary>
		TransferPathStatus Status { get; set; }
	}
}
