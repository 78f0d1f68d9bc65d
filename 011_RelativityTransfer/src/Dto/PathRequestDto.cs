namespace Relativity.Transfer.Dto
{
	using System;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Serialization;
	using Relativity.Transfer;

	/// <summary>
	///     Represents a path being sent to Aspera.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class PathRequestDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="PathRequestDto" /> class.
		/// </summary>
		public PathRequestDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets or sets the path.
		/// </summary>
		/// <value>The path.</value>
		[JsonProperty(PropertyName = "path")]
		public string Path { get; set; }

		private void Initialize()
		{
			// Empty rather than null, so an unset path is sent as "path": "" instead of "path":
			// null.
			this.Path = String.Empty;
		}
	}
}
