namespace Relativity.Transfer.Dto
{
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Generic;
	using Newtonsoft.Json;

	/// <summary>
	///     Represents the directory.browse response.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class BrowseDirectoryResponseDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="BrowseDirectoryResponseDto" /> class.
		/// </summary>
		public BrowseDirectoryResponseDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets or sets the error code and description in case of failure.
		/// </summary>
		[JsonProperty(PropertyName = "error", NullValueHandling = NullValueHandling.Ignore)]
		public AsperaErrorDto Error { get; set; }

		/// <summary>
		///     Gets or sets the item count matching.
		/// </summary>
		[JsonProperty(PropertyName = "item_count")]
		public int ItemCount { get; set; }

		/// <summary>
		///     Gets or sets the item list.
		/// </summary>
		[JsonProperty(PropertyName = "items", NullValueHandling = NullValueHandling.Ignore)]
		[SuppressMessage(
			"Microsoft.Usage",
			"CA2227:CollectionPropertiesShouldBeReadOnly",
			Justification = "This is required to support serialization.")]
		public IList<FileInfoDto> Items { get; set; }

		/// <summary>
		///     Gets or sets the parameters associated with the results.
		/// </summary>
		[JsonProperty(PropertyName = "parameters")]
		public BrowseDirectoryResponseParametersDto Parameters { get; set; }

		/// <summary>
		///     Gets or sets the browsing directory information.
		/// </summary>
		[JsonProperty(PropertyName = "self", NullValueHandling = NullValueHandling.Ignore)]
		public BrowseDirectorySelfDto Self { get; set; }

		/// <summary>
		///     Gets or sets the total matching count.
		/// </summary>
		[JsonProperty(PropertyName = "total_count")]
		public int TotalCount { get; set; }

		private void Initialize()
		{
			// Error stays null unless the server reports a failure, so a non-null Error marks a
			// failed browse.
			this.Error = null;
			this.ItemCount = 0;
			// A JSON null for "items" is ignored on read, so Items stays this empty list whether
			// the key is missing or null.
			this.Items = new List<FileInfoDto>();
			// Parameters and Self stay null when the reply omits them, so check them before use.
			this.Parameters = null;
			this.Self = null;
			this.TotalCount = 0;
		}
	}
}
