namespace Relativity.Transfer.Dto
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Newtonsoft.Json;

	/// <summary>
	///     Represents a request to delete a path.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class DeletePathRequestDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="DeletePathRequestDto" /> class.
		/// </summary>
		public DeletePathRequestDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets or sets the paths to be deleted.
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
			// Paths starts as an empty list, so it is sent as "paths": [] and only an explicit
			// null is dropped. An unset root Path is sent as "".
			this.Paths = new List<PathDto>();
			this.Path = String.Empty;
		}
	}
}
