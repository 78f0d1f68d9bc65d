namespace Relativity.Transfer.Http
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	/// <summary>
	/// Defines the configuration for the HTTP client.
	/// </summary>
	[Serializable]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "The name is more appropriate for its usage.")]
	public class HttpClientConfiguration : ClientConfiguration
	{
		/// <summary>
		/// Flags whether directories will be created.
		/// </summary>
		public const bool DefaultCreateDirectories = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpClientConfiguration"/> class.
		/// </summary>
		public HttpClientConfiguration()
		{
			// The default constructor and the serialization constructor pass true to Copy. The
			// property-dictionary constructor passes false.
			this.Initialize(true);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpClientConfiguration"/> class.
		/// </summary>
		/// <param name="properties">The properties.</param>
		public HttpClientConfiguration(IDictionary<string, object> properties)
			: base(properties)
		{
			this.Initialize(false);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpClientConfiguration"/> class.
		/// </summary>
		/// <param name="configuration">The source configuration.</param>
		public HttpClientConfiguration(ClientConfiguration configuration)
			: base(configuration)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpClientConfiguration"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected HttpClientConfiguration(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.Initialize(true);
		}

		/// <summary>
		/// Gets or sets whether directories should be created if they don't exist.
		/// </summary>
		[ConfigurationDoc("http-create-directories", "Enable or disable whether directories are created when transferring to the target path.", DefaultCreateDirectories)]
		public bool CreateDirectories
		{
			// A missing key reads as true. The setter stores the string form, the same form
			// Initialize writes into defaults.
			get { return this.GetBooleanValue("http-create-directories", DefaultCreateDirectories); }
			set { this["http-create-directories"] = value.ToString(); }
		}

		/// <inheritdoc />
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		private void Initialize(bool overwrite)
		{
			// This GUID must stay equal to the Id in HttpTransferClient's metadata attribute and
			// to the GUID passed to its base constructor.
			this.ClientId = new Guid("18F9E382-288C-4B6D-8AE8-FBA4D88CD841");
			this.Client = WellKnownTransferClient.Http;

			var defaults = new Dictionary<string, object>
			{
				{ "http-create-directories", DefaultCreateDirectories.ToString() }
			};

			this.Copy(defaults, overwrite);
		}
	}
}
