namespace Relativity.Transfer.Dto
{
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Generic;
	using Newtonsoft.Json;

	/// <summary>
	///     Represents an available space response.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class AvailableSpaceResponseDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="AvailableSpaceResponseDto" /> class.
		/// </summary>
		public AvailableSpaceResponseDto()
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
		public List<AvailableSpaceDto> Paths { get; set; }

		private void Initialize()
		{
			// Error stays null unless the server reports a failure.
			this.Error = null;
			// A missing "paths" key and a JSON null both leave this empty list, so Paths is never
			// null after a read.
			this.Paths = new List<AvailableSpaceDto>();
		}
	}
}
