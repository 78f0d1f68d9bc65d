namespace Relativity.Transfer.Dto
{
	using System.Diagnostics.CodeAnalysis;
	using Newtonsoft.Json;

	/// <summary>
	///     Represents a request to browse a directory.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class BrowseDirectoryRequestDto
	{
		/// <summary>
		///     Default Count.
		/// </summary>
		public const int DefaultCount = 1000;

		/// <summary>
		///     Sort type for File and Directory.
		/// </summary>
		public const string SortType = "type";

		/// <summary>
		///     Sort by Size Ascending.
		/// </summary>
		public const string SortBytesAscending = "size_a";

		/// <summary>
		///     Sort by Size Descending.
		/// </summary>
		public const string SortBytesDescending = "size_d";

		/// <summary>
		///     Sort by name.
		/// </summary>
		public const string SortName = "name";

		/// <summary>
		///     Sort by Modification Date Ascending.
		/// </summary>
		public const string SortModificationDateAscending = "mtime_a";

		/// <summary>
		///     Sort by Modification Date Descending.
		/// </summary>
		public const string SortModificationDateDescending = "mtime_d";

		/// <summary>
		///     Initializes a new instance of the <see cref="BrowseDirectoryRequestDto" /> class.
		/// </summary>
		public BrowseDirectoryRequestDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets or sets a value indicating whether case should be consider when filtering the results.
		/// </summary>
		[JsonProperty(PropertyName = "case_sensitive")]
		public bool CaseSensitive { get; set; }

		/// <summary>
		///     Gets or sets the desired number of results. Start from last received result and fetch count number of results.
		/// </summary>
		[JsonProperty(PropertyName = "count", NullValueHandling = NullValueHandling.Ignore)]
		public int? Count { get; set; }

		/// <summary>
		///     Gets the filtering criteria. Set to null to disable filters.
		/// </summary>
		[JsonProperty(PropertyName = "filters", NullValueHandling = NullValueHandling.Ignore)]
		public BrowseFilterDto Filters { get; set; }

		/// <summary>
		///     Gets or sets the root path to search or browse.
		/// </summary>
		[JsonProperty(PropertyName = "path")]
		public string Path { get; set; }

		/// <summary>
		///     Gets or sets the sort criteria of the search results. Set to null to get search results in no order.
		/// </summary>
		[JsonProperty(PropertyName = "sort")]
		public string Sort { get; set; }

		/// <summary>
		///     Gets or sets the skip.
		/// </summary>
		[JsonProperty(PropertyName = "skip", NullValueHandling = NullValueHandling.Ignore)]
		public int? Skip { get; set; }

		/// <summary>
		/// Count, Skip and Filters start null and are left out of the JSON, so the server applies
		/// its own paging and filtering. DefaultCount is not applied here.
		/// </summary>
		private void Initialize()
		{
			this.Count = null;
			this.Filters = null;
			this.Path = string.Empty;
			this.Skip = null;
			// Sort has no NullValueHandling, so an unset sort is sent as "sort": null rather than
			// left out. CaseSensitive is not set here; it stays false and is always sent.
			this.Sort = null;
		}
	}
}
