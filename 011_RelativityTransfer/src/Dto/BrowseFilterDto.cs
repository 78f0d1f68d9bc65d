namespace Relativity.Transfer.Dto
{
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Newtonsoft.Json;

	/// <summary>
	///     defines the filter expression.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class BrowseFilterDto
	{
		/// <summary>
		///     File Type Filter.
		/// </summary>
		public const string FilterTypeFile = "file";

		/// <summary>
		///     Directory Type Filter.
		/// </summary>
		public const string FilterTypeDirectory = "directory";

		/// <summary>
		///     Initializes a new instance of the <see cref="BrowseFilterDto" /> class.
		/// </summary>
		public BrowseFilterDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets a filter string of matching file and directory.
		/// </summary>
		public static IList<string> FilterTypeFileAndDirectory => new[]
		{
			FilterTypeFile,
			FilterTypeDirectory
		};

		/// <summary>
		///     Gets or sets the minimum depth to start searching.
		/// </summary>
		[JsonProperty(PropertyName = "depth_min", NullValueHandling = NullValueHandling.Ignore)]
		public int? DepthMin { get; set; }

		/// <summary>
		///     Gets or sets the maximum depth to search.
		/// </summary>
		[JsonProperty(PropertyName = "depth_max", NullValueHandling = NullValueHandling.Ignore)]
		public int? DepthMax { get; set; }

		/// <summary>
		///     Gets or sets the File Name Filter. Set to null to disable.
		/// </summary>
		[JsonProperty(PropertyName = "basenames", NullValueHandling = NullValueHandling.Ignore)]
		[SuppressMessage(
			"Microsoft.Usage",
			"CA2227:CollectionPropertiesShouldBeReadOnly",
			Justification = "This is required to support serialization.")]
		public IList<string> FileNameFilters { get; set; }

		/// <summary>
		///     Gets or sets the File Type Filter. Set to null to disable.
		/// </summary>
		[JsonProperty(PropertyName = "types", NullValueHandling = NullValueHandling.Ignore)]
		[SuppressMessage(
			"Microsoft.Usage",
			"CA2227:CollectionPropertiesShouldBeReadOnly",
			Justification = "This is required to support serialization.")]
		public IList<string> FilterTypes { get; set; }

		/// <summary>
		///     Gets or sets the min last modification date.
		/// </summary>
		[JsonProperty(PropertyName = "mtime_min", NullValueHandling = NullValueHandling.Ignore)]
		public string MinDate { get; set; }

		/// <summary>
		///     Gets or sets the max last modification date.
		/// </summary>
		[JsonProperty(PropertyName = "mtime_max", NullValueHandling = NullValueHandling.Ignore)]
		public string MaxDate { get; set; }

		/// <summary>
		///     Gets or sets the maximum size.
		/// </summary>
		[JsonProperty(PropertyName = "size_max", NullValueHandling = NullValueHandling.Ignore)]
		public string SizeMax { get; set; }

		/// <summary>
		///     Gets or sets the minimum size.
		/// </summary>
		[JsonProperty(PropertyName = "size_min", NullValueHandling = NullValueHandling.Ignore)]
		public string SizeMin { get; set; }

		/// <summary>
		/// Every member starts null, and null members are left out of the JSON, so a new filter is
		/// sent as an empty object.
		/// </summary>
		private void Initialize()
		{
			this.DepthMin = null;
			this.DepthMax = null;
			// For both kinds of entry, FilterTypes can take FilterTypeFileAndDirectory. That
			// property builds a new two-item array on each read, and adding to it throws because
			// an array has a fixed size.
			this.FileNameFilters = null;
			this.FilterTypes = null;
			this.MinDate = null;
			this.MaxDate = null;
		}
	}
}
