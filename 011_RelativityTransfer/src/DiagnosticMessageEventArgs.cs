using System;

namespace Relativity.Transfer
{
	/// <summary>
	/// Provides event data for a diagnostic message event.
	/// </summary>
	public class DiagnosticMessageEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DiagnosticMessageEventArgs"/> class.
		/// </summary>
		/// <param name="clientId">The client identifier.</param>
		/// <param name="message">The diagnostic message.</param>
		public DiagnosticMessageEventArgs(Guid clientId, string message)
		{
			// Neither value is validated: Message may be null or empty, and ClientId may be
			// Guid.Empty.
			this.ClientId = clientId;
			this.Message = message;
		}

		/// <summary>
		/// Gets the client identifier.
		/// </summary>
		/// <value>The client identifier.</value>
		public Guid ClientId { get; }

		/// <summary>
		/// Gets the diagnostic message.
		/// </summary>
		/// <value>The diagnostic message.</value>
		public string Message { get; }
	}
}
