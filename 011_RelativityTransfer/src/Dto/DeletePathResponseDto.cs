namespace Relativity.Transfer.Dto
{
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Generic;
	using Newtonsoft.Json;

	/// <summary>
	///     Represents a response from a delete path request.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class DeletePathResponseDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="DeletePathResponseDto" /> class.
		/// </summary>
		public DeletePathResponseDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets or sets the error code and description in case of failure.
		/// </summary>
		[JsonProperty(PropertyName = "error", NullValueHandling = NullValueHandling.Ignore)]
		public AsperaErrorDto Error { get; set; }

		/// <summary>
		///     Gets or sets the paths information.
		/// </summary>
		[JsonProperty(PropertyName = "paths", NullValueHandling = NullValueHandling.Ignore)]
		[SuppressMessage(
			"Microsoft.Design",
			"CA1002:DoNotExposeGenericLists",
			Justification = "This is required for JSON serialization.")]
		[SuppressMessage(
			"Microsoft.Usage",
			"CA2227:CollectionPropertiesShouldBeReadOnly",
			Justification = "This is required for JSON serialization.")]
		public List<PathDto> Paths { get; set; }

		/// <summary>
		///     Gets or sets the root path.
		/// </summary>
		[JsonProperty(PropertyName = "path")]
		public string Path { get; set; }

		private void Initialize()
		{
			// Error stays null unless the server reports a failure.
			this.Error = null;
			// Paths keeps this empty list when the key is missing or null, so callers need no null
			// check.
			this.Paths = new List<PathDto>();
			// The root Path reads as "" rather than null when the reply omits it.
			this.Path = string.Empty;
		}
	}
}
