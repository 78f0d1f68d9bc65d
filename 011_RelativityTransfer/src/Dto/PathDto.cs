using Newtonsoft.Json;

namespace Relativity.Transfer.Dto
{
	/// <summary>
	/// Represents a path object that will be sent to the Transfer.exe command line.
	/// </summary>
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	internal class PathDto
	{
		/// <summary>
		/// Path starts null and is still written as null, since it has no NullValueHandling
		/// setting.
		/// </summary>
		public PathDto()
		{
			Initialize();
		}

		/// <summary>
		/// Gets or sets the string value representing this file or path.
		/// </summary>
		/// <value>The path.</value>
		[JsonProperty(PropertyName = "path")]
		public string Path { get; set; }

		private void Initialize()
		{
			Path = null;
		}
	}
}
