namespace Relativity.Transfer.Dto
{
	using System.Collections.Generic;
	using Newtonsoft.Json;

	/// <summary>
	///     Files info Aspera API request.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class FilesInfoRequestDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="FilesInfoRequestDto" /> class.
		/// </summary>
		public FilesInfoRequestDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets or sets the paths requested.
		/// </summary>
		[JsonProperty(PropertyName = "paths")]
		public List<PathRequestDto> Paths { get; set; }

		private void Initialize()
		{
			// Starts empty so callers can add paths at once; an empty list is sent as "paths": []
			// rather than null.
			this.Paths = new List<PathRequestDto>();
		}
	}
}
