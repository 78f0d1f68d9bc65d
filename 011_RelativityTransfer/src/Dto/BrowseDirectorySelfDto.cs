namespace Relativity.Transfer.Dto
{
	using Newtonsoft.Json;

	/// <summary>
	///     Http File Info Dto.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class BrowseDirectorySelfDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="BrowseDirectorySelfDto" /> class.
		/// </summary>
		public BrowseDirectorySelfDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets or sets the path basename string.
		/// </summary>
		[JsonProperty(PropertyName = "basename")]
		public string BaseName { get; set; }

		/// <summary>
		///     Gets or sets the last data when the path was modified.
		/// </summary>
		[JsonProperty(PropertyName = "mtime")]
		public string DateModified { get; set; }

		/// <summary>
		///     Gets or sets the path.
		/// </summary>
		[JsonProperty(PropertyName = "path")]
		public string Path { get; set; }

		/// <summary>
		///     Gets or sets the type.
		/// </summary>
		[JsonProperty(PropertyName = "type")]
		public string PathType { get; set; }

		/// <summary>
		///     Gets or sets the size of the file in bytes.
		/// </summary>
		[JsonProperty(PropertyName = "size")]
		public long Size { get; set; }

		/// <summary>
		/// Text fields stay null and Size stays 0 when the reply leaves them out. DateModified and
		/// PathType keep the raw strings the server sends.
		/// </summary>
		private void Initialize()
		{
			this.BaseName = null;
			this.DateModified = null;
			this.Path = null;
			this.PathType = null;
			this.Size = 0;
		}
	}
}
