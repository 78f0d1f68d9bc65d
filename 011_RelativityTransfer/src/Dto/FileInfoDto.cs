namespace Relativity.Transfer.Dto
{
	using Newtonsoft.Json;

	/// <summary>
	///     Represents a file info object.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class FileInfoDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="FileInfoDto" /> class.
		/// </summary>
		public FileInfoDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets or sets the date the file was last modified.
		/// </summary>
		[JsonProperty(PropertyName = "mtime")]
		public string DateModified { get; set; }

		/// <summary>
		///     Gets or sets the Aspera error dto.
		/// </summary>
		[JsonProperty(PropertyName = "error", NullValueHandling = NullValueHandling.Ignore)]
		public AsperaErrorDto Error { get; set; }

		/// <summary>
		///     Gets or sets the file name.
		/// </summary>
		[JsonProperty(PropertyName = "basename")]
		public string Name { get; set; }

		/// <summary>
		///     Gets or sets the file path.
		/// </summary>
		[JsonProperty(PropertyName = "path")]
		public string Path { get; set; }

		/// <summary>
		///     Gets or sets the type of the object.
		/// </summary>
		[JsonProperty(PropertyName = "type")]
		public string PathType { get; set; }

		/// <summary>
		///     Gets or sets the size of the file.
		/// </summary>
		[JsonProperty(PropertyName = "size")]
		public long Size { get; set; }

		/// <summary>
		///     Gets or sets the root folder that file is contained in.
		/// </summary>
		[JsonProperty(PropertyName = "storage_root")]
		public string StorageRoot { get; set; }

		/// <summary>
		/// Each entry can carry its own Error, so one path can fail while the others succeed. A
		/// Size of 0 can mean the field was absent.
		/// </summary>
		private void Initialize()
		{
			this.DateModified = null;
			this.Error = null;
			this.Path = null;
			this.PathType = null;
			this.Size = 0;
			this.StorageRoot = null;
		}
	}
}
