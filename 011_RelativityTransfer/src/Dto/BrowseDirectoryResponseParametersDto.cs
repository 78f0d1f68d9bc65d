namespace Relativity.Transfer.Dto
{
	using System;
	using Newtonsoft.Json;

	/// <summary>
	///     Aspera node dataset retrieval response.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class BrowseDirectoryResponseParametersDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="BrowseDirectoryResponseParametersDto" /> class.
		/// </summary>
		public BrowseDirectoryResponseParametersDto()
		{
			// Json.NET runs this constructor before it fills the properties, so any field missing
			// from the reply keeps the value set in Initialize.
			Initialize();
		}

		/// <summary>
		///     Gets or sets the count.
		/// </summary>
		[JsonProperty(PropertyName = "count")]
		public int Count { get; set; }

		/// <summary>
		///     Gets or sets the root path to search or browse.
		/// </summary>
		[JsonProperty(PropertyName = "path")]
		public string Path { get; set; }

		/// <summary>
		///     Gets or sets the skip.
		/// </summary>
		[JsonProperty(PropertyName = "skip")]
		public int Skip { get; set; }

		private void Initialize()
		{
			this.Count = 0;
			// Path stays empty rather than null when the reply leaves it out.
			this.Path = String.Empty;
			this.Skip = 0;
		}
	}
}
