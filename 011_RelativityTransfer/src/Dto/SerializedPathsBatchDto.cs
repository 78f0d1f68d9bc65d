using System.Collections.Generic;
using Newtonsoft.Json;

namespace Relativity.Transfer.Dto
{
	/// <summary>
	/// Represents the JSON node of path objects for the Transfer.exe command line.
	/// </summary>
	[JsonObject(MemberSerialization = MemberSerialization.OptIn, IsReference = false)]
	internal class SerializedPathsBatchDto
	{
		/// <summary>
		/// BatchNumber and TotalBatchCount start at 0, outside the 1-based batch range, so a batch
		/// must set them before it is serialized.
		/// </summary>
		public SerializedPathsBatchDto()
		{
			BatchNumber = 0;
			// LocalPaths defaults to true; a batch of remote paths must set it to false
			// explicitly.
			LocalPaths = true;
			// Both identifier bounds start at 0 and are not checked against the entries in Paths
			// here.
			MinSourcePathId = 0;
			MaxSourcePathId = 0;
			Paths = new List<TransferPathDto>();
			TotalBatchCount = 0;
			TotalByteCount = 0;
			TotalDirectoryCount = 0;
			TotalFileCount = 0;
		}

		/// <summary> Gets or sets the 1 based batch number for these batch paths. </summary>
		/// <value> The batch number. </value>
		[JsonProperty(PropertyName = "batch-number")]
		public int BatchNumber { get; set; }

		/// <summary> Gets or sets a value indicating whether the local paths. </summary>
		/// <value> True if local paths, false if not. </value>
		[JsonProperty(PropertyName = "local-paths")]
		public bool LocalPaths { get; set; }

		/// <summary> Gets or sets the minimum source path identifier. </summary>
		/// <value> The minimum source path identifier. </value>
		[JsonProperty(PropertyName = "min-source-path-id")]
		public long MinSourcePathId { get; set; }

		/// <summary> Gets or sets the maximum source path identifier. </summary>
		/// <value> The maximum source path identifier. </value>
		[JsonProperty(PropertyName = "max-source-path-id")]
		public long MaxSourcePathId { get; set; }

		/// <summary> Gets or sets the array of path entries for the transfer. </summary>
		/// <value> The paths. </value>
		[JsonProperty(PropertyName = "paths")]
		public List<TransferPathDto> Paths { get; set; }

		/// <summary> Gets or sets the total number of batches that transfer will execute. </summary>
		/// <value> The total batch count. </value>
		[JsonProperty(PropertyName = "total-batch-count")]
		public int TotalBatchCount { get; set; }

		/// <summary> Gets or sets the total byte count. </summary>
		/// <value> Total number of bytes the process is expecting to handle. </value>
		[JsonProperty(PropertyName = "total-byte-count")]
		public long TotalByteCount { get; set; }

		/// <summary> Gets or sets the total directory count. </summary>
		/// <value> The total directory count. </value>
		[JsonProperty(PropertyName = "total-directory-count")]
		public long TotalDirectoryCount { get; set; }

		/// <summary> Gets or sets the total file count. </summary>
		/// <value> The total file count. </value>
		[JsonProperty(PropertyName = "total-file-count")]
		public long TotalFileCount { get; set; }
	}
}
