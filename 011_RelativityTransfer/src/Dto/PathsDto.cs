using System.Collections.Generic;
using Newtonsoft.Json;

namespace Relativity.Transfer.Dto
{
	/// <summary>
	/// Represents the JSON node of path objects for the Transfer.exe command line.
	/// </summary>
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	internal class PathsDto
	{
		/// <summary>
		/// Paths starts empty so an instance with no entries writes an empty array rather than
		/// null.
		/// </summary>
		public PathsDto()
		{
			Initialize();
		}

		/// <summary>
		/// Gets or sets the array of path entries for the transfer.
		/// </summary>
		/// <value>The array of path entries for the transfer.</value>
		[JsonProperty(PropertyName = "paths")]
		public List<PathDto> Paths { get; set; }

		private void Initialize()
		{
			Paths = new List<PathDto>();
		}
	}
}
