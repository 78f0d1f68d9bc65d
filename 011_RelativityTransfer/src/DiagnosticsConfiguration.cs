namespace Relativity.Transfer
{
	using System.Net;

	/// <summary>
	/// Represents the diagnostic configuration options.
	/// </summary>
	public class DiagnosticsConfiguration
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DiagnosticsConfiguration"/> class.
		/// </summary>
		public DiagnosticsConfiguration() : this(new DiagnosticsContext(), new CookieContainer())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DiagnosticsConfiguration"/> class.
		/// </summary>
		/// <param name="context">The host context information to transmitter with any outgoing RESTful call.</param>
		public DiagnosticsConfiguration(DiagnosticsContext context) : this(context, new CookieContainer())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DiagnosticsConfiguration"/> class.
		/// </summary>
		/// <param name="context">The host context information to transmitter with any outgoing RESTful call.</param>
		/// <param name="container">The cookie container of stickiness.</param>
		public DiagnosticsConfiguration(DiagnosticsContext context, CookieContainer container)
		{
			// Neither argument is checked, so a null context or cookie container is stored as is
			// and only fails where it is later used.
			Context = context;
			CookieContainer = container;

			// Defaults applied on every construction path, since both shorter constructors chain
			// here; callers override them through the setters.
			HttpTimeoutSeconds = ClientConfiguration.DefaultHttpTimeoutSeconds;
			MaxHttpRetryAttempts = ClientConfiguration.DefaultMaxHttpRetryAttempts;
			// Job retries are counted separately from HTTP retries, so raising one does not change
			// the other.
			MaxJobRetryAttempts = ClientConfiguration.DefaultMaxJobRetryAttempts;
		}

		/// <summary>
		/// Gets the <see cref="DiagnosticsContext"/> containing host contextual information passed as a HTTP header
		/// on outgoing diagnostic calls to Relativity.NET.
		/// </summary>
		public DiagnosticsContext Context { get; set; }

		/// <summary>
		/// Gets the <see cref="CookieContainer"/> which stores cookies for cookie-based stickiness.
		/// </summary>
		public CookieContainer CookieContainer { get; set; }

		/// <summary>
		/// Gets or sets the HTTP timeout before retry attempts.
		/// </summary>
		public double HttpTimeoutSeconds { get; set; }

		/// <summary>
		/// Gets or sets the max HTTP retry attempts.
		/// </summary>
		public int MaxHttpRetryAttempts { get; set; }

		/// <summary>
		/// Gets or sets the max number of resume job attempts to retry after catastrophic transfer engine
		/// failures.
		/// </summary>
		public int MaxJobRetryAttempts { get; set; }
	}
}
