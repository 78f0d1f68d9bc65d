namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Represents the progress for transferring a single file.
	/// </summary>
	public class LargeFileProgressEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LargeFileProgressEventArgs"/> class.
		/// </summary>
		/// <param name="path">The path to the large file.</param>
		/// <param name="totalTransferredBytes">The total transferred bytes for the file.</param>
		/// <param name="totalBytes">The total size of the file.</param>
		/// <param name="progress">The decimal fraction of progress 0.0 - 1.0.</param>
		public LargeFileProgressEventArgs(TransferPath path, long totalTransferredBytes, long totalBytes, double progress)
		{
			// Progress is stored as given here, without being checked against the 0.0 to 1.0
			// range.
			if (path == null)
			{
				throw new ArgumentNullException(nameof(path));
			}

			Path = path;
			TotalBytes = totalBytes;
			TotalTransferredBytes = totalTransferredBytes;
			Progress = progress;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LargeFileProgressEventArgs"/> class.
		/// </summary>
		/// <param name="path">The path to the large file.</param>
		/// <param name="totalTransferredBytes">The total transferred bytes.</param>
		/// <param name="totalBytes">The size of the file in bytes.</param>
		/// <param name="chunkNumber">The chunk id number starting at 1.</param>
		/// <param name="totalChunks">The total number of chunks.</param>
		public LargeFileProgressEventArgs(TransferPath path, long totalTransferredBytes, long totalBytes, int chunkNumber, int totalChunks)
		{
			if (path == null)
			{
				throw new ArgumentNullException(nameof(path));
			}

			this.Path = path;
			this.ChunkNumber = chunkNumber;
			this.TotalChunks = totalChunks;
			this.TotalTransferredBytes = totalTransferredBytes;
			this.TotalBytes = totalBytes;

			// A file with no chunks is treated as empty and reports progress 0, not complete;
			// returning early also skips the division by a zero total.
			if (this.TotalChunks == 0)
			{
				// The file is 0 bytes so we are done.
				this.Progress = 0;
				return;
			}

			// Byte totals win when both are positive. For example, 50 of 200 bytes gives a quarter
			// complete, whatever the chunk numbers say.
			if (this.TotalTransferredBytes > 0 && this.TotalBytes > 0)
			{
				// The file is larger than zero bytes, so the progress is calculated
				// using the total bytes to be transferred.
				this.Progress = TransferHelper.CalculateByteLevelProgress(this.TotalBytes, this.TotalTransferredBytes);
				return;
			}

			// Without byte totals, the progress is calculated from the chunk numbers.
			this.Progress = TransferHelper.CalculateByteLevelProgress(this.TotalChunks, this.ChunkNumber);
		}

		/// <summary>
		/// Gets the current largely file chunk number.
		/// </summary>
		public int ChunkNumber { get; }

		/// <summary>
		/// Gets a the progress percentage.
		/// </summary>
		public double Progress { get; }

		/// <summary>
		/// Gets the large file size in bytes.
		/// </summary>
		public long TotalBytes { get; }

		/// <summary>
		/// Gets the number of file chunks in total.
		/// </summary>
		public int TotalChunks { get; }

		/// <summary>
		/// Gets the total number of transferred bytes.
		/// </summary>
		public long TotalTransferredBytes { get; }

		/// <summary>
		/// Gets the path of the request.
		/// </summary>
		public TransferPath Path { get; }
	}
}
