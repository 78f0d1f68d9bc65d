namespace Relativity.Transfer.Dto
{
	using Newtonsoft.Json;

	/// <summary>
	///     Contains the error information associated with an Aspera HTTP API request.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class AsperaErrorDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="AsperaErrorDto" /> class.
		/// </summary>
		public AsperaErrorDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets the code associated with the Aspera error.
		/// </summary>
		[JsonProperty(PropertyName = "code")]
		public int Code { get; set; }

		/// <summary>
		///     Gets the reason for the Aspera error.
		/// </summary>
		[JsonProperty(PropertyName = "reason")]
		public string Reason { get; set; }

		/// <summary>
		///     Gets the message for the Aspera error.
		/// </summary>
		[JsonProperty(PropertyName = "user_message")]
		public string UserMessage { get; set; }

		/// <summary>
		/// Code 0 with null texts means the error object came without those fields. A response
		/// without any error holds a null AsperaErrorDto instead.
		/// </summary>
		private void Initialize()
		{
			this.Code = 0;
			this.Reason = null;
			this.UserMessage = null;
		}
	}
}
