using System;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents a batch of <see cref="ITransferController.SerializedPaths"/> objects that are within a transfer <see cref="ITransferController.SerializedPaths"/> database that conains information about each file and directory within the database.
	/// </summary>
	public sealed class SerializedBatch
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SerializedBatch"/> class.
		/// </summary>
		public SerializedBatch()
		{
			BatchNumber = 0;
			File = null;
			// A new batch assumes its paths are locally reachable until told otherwise.
			LocalPaths = true;
			MinSourcePathId = 0L;
			MaxSourcePathId = 0L;
			TotalBatchCount = 0;
			TotalByteCount = 0L;
			TotalDirectoryCount = 0L;
			TotalFileCount = 0L;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SerializedBatch"/> class.
		/// </summary>
		/// <param name="source">
		/// The batch object
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="source"/> is <c>null</c>.
		/// </exception>
		public SerializedBatch(SerializedBatch source)
		{
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}

			BatchNumber = source.BatchNumber;
			// This copies every field by value; File is a string, so the copy shares no mutable
			// state with the source.
			File = source.File;
			LocalPaths = source.LocalPaths;
			MinSourcePathId = source.MinSourcePathId;
			MaxSourcePathId = source.MaxSourcePathId;
			TotalBatchCount = source.TotalBatchCount;
			TotalByteCount = source.TotalByteCount;
			TotalDirectoryCount = source.TotalDirectoryCount;
			TotalFileCount = source.TotalFileCount;
		}

		#endregion  //Constructors

		#region Properties

		/// <summary>
		/// Gets a unique batch number that identifies the batch within the transfer <see cref="File"/> database.
		/// </summary>
		/// <value>
		/// The unique batch number that identifies the batch within the transfer <see cref="File"/> database.
		/// </value>
		public int BatchNumber { get; internal set; }

		/// <summary>
		/// Gets the full path and file name of where the transfer paths were serialized to.
		/// </summary>
		/// <value>
		/// The full path and file name of where the transfer paths were serialized to.
		/// </value>
		public string File { get; internal set; }

		/// <summary>
		/// Gets a value indicating whether the <see cref="File"/> paths are locally attached such as a mapped drive that is reachable from the calling application.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the <see cref="File"/> paths are locally attached such as a mapped drive that is reachable from the calling application; otherwise, <see langword="false"/>.
		/// </value>
		public bool LocalPaths { get; internal set; }

		/// <summary>
		/// Gets the minimum <see cref="TransferPath.Id"/> number from the transfer <see cref="File"/> database.
		/// </summary>
		/// <value>
		/// The minimum  <see cref="TransferPath.Id"/> number from the transfer <see cref="File"/> database.
		/// </value>
		public long MinSourcePathId { get; internal set; }

		/// <summary>
		/// Gets the maximum <see cref="TransferPath.Id"/> number from the transfer <see cref="File"/> database.
		/// </summary>
		/// <value>
		/// The maximum  <see cref="TransferPath.Id"/> number from the transfer <see cref="File"/> database.
		/// </value>
		public long MaxSourcePathId { get; internal set; }

		/// <summary>
		/// Gets the total number of serialized batches.
		/// </summary>
		/// <value>
		/// The total number of serialized batches.
		/// </value>
		public int TotalBatchCount { get; internal set; }

		/// <summary>
		/// Gets the total number of bytes from all serialized directories.
		/// </summary>
		/// <value>
		/// The total bytes from all serialized directories..
		/// </value>
		public long TotalByteCount { get; internal set; }

		/// <summary>
		/// Gets the total number of serialized directories.
		/// </summary>
		/// <value>
		/// The total serialized directories.
		/// </value>
		public long TotalDirectoryCount { get; internal set; }

		/// <summary>
		/// Gets the total number of serialized files.
		/// </summary>
		/// <value>
		/// The total serialized files.
		/// </value>
		public long TotalFileCount { get; internal set; }

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns a copy of the object
		/// </summary>
		/// <returns>
		/// The clone object
		/// </returns>
		public SerializedBatch DeepCopy()
		{
			// This is a full copy only because every property is a value type or a string; adding
			// a reference-type property would require copying it separately to keep the copy
			// independent.
			return new SerializedBatch(this);
		}

		#endregion //Methods
	}
}
