namespace Relativity.Transfer.Dto
{
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Newtonsoft.Json;
	using Transfer;

	/// <summary>
	///     Represents a response dto for the file info query.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class FilesInfoResponseDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="FilesInfoResponseDto" /> class.
		/// </summary>
		public FilesInfoResponseDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets or sets Paths.
		/// </summary>
		[JsonProperty(PropertyName = "paths")]
		public List<FileInfoDto> Paths { get; set; }

		private void Initialize()
		{
			// A reply without "paths" leaves this empty list in place, so callers can loop over it
			// without a null check.
			this.Paths = new List<FileInfoDto>();
		}
	}
}
