namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Used for diagnostics activity logging to subscribers.
	/// </summary>
	public sealed class DiagnosticsContext
	{
		/// <summary>
		/// Initializes a new instance of the Relativity.Transfer.DiagnosticsContext class.
		/// </summary>
		public DiagnosticsContext()
			: this(new DiagnosticConfiguration())
		{
		}

		/// <summary>
		/// Event for handling diagnostic messages.
		/// </summary>
		public event EventHandler<DiagnosticMessageEventArgs> DiagnosticMessage = (a, b) => { };

		/// <summary>
		/// Initializes a new instance of the Relativity.Transfer.DiagnosticsContext class.
		/// </summary>
		/// <param name="configuration">
		/// The diagnostics configuration.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Thrown when <paramref name="configuration" /> is <see langword="null" /> .
		/// </exception>
		public DiagnosticsContext(DiagnosticConfiguration configuration)
		{
			// The configuration is required and is set once, with no way to replace it later.
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			this.Configuration = configuration;
		}

		/// <summary>
		/// Gets the collection of shared values accessible across all client instances.
		/// </summary>
		public DiagnosticConfiguration Configuration { get; }

		/// <summary>
		/// Publishes a message.
		/// </summary>
		/// <param name="clientId">
		/// The client unique identifier.
		/// </param>
		/// <param name="message">
		/// The message to publish.
		/// </param>
		public void PublishStatusMessage(Guid clientId, string message)
		{
			// The event starts with an empty handler, so even with no subscribers it is not null;
			// the null check guards the case where every handler has been removed.
			this.DiagnosticMessage?.Invoke(this, new DiagnosticMessageEventArgs(clientId, message));
		}
	}
}
