namespace Relativity.Transfer.Dto
{
	using Newtonsoft.Json;

	/// <summary>
	///     Represents an Aspera Available Space Dto object.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class AvailableSpaceDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="AvailableSpaceDto" /> class.
		/// </summary>
		public AvailableSpaceDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets or sets the number of free bytes.
		/// </summary>
		[JsonProperty(PropertyName = "bytes_free")]
		public long BytesFree { get; set; }

		/// <summary>
		///     Gets or sets the number of total bytes.
		/// </summary>
		[JsonProperty(PropertyName = "bytes_total")]
		public long BytesTotal { get; set; }

		/// <summary>
		///     Gets or sets the path to check the space.
		/// </summary>
		[JsonProperty(PropertyName = "path")]
		public string Path { get; set; }

		/// <summary>
		///     Gets or sets the percentage free.
		/// </summary>
		[JsonProperty(PropertyName = "percent_free")]
		public float PercentFree { get; set; }

		/// <summary>
		/// Every value stays zero or empty when the reply omits it, so a BytesTotal of 0 can mean
		/// the field was absent. PercentFree is kept as sent and not worked out from the byte
		/// counts.
		/// </summary>
		private void Initialize()
		{
			this.BytesFree = 0;
			this.BytesTotal = 0;
			this.Path = string.Empty;
			this.PercentFree = 0;
		}
	}
}
