using System;
using System.Net;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Objects.Exceptions
{
	/// <summary>
	/// Exception serves as a notification to inform client that their request failed in due to an event handler deciding to abort.
	/// </summary>
	[Serializable]
	[FaultCode(HttpStatusCode.InternalServerError)]
	public class EventHandlerFailedException : ServiceException
	{
		/// <summary>
		/// Maps to HTTP 500 through the FaultCode attribute, so clients see a server error when a
		/// handler aborts.
		/// </summary>
		public EventHandlerFailedException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Keeps the underlying failure as the inner exception while reporting the same fault code.
		/// </summary>
		public EventHandlerFailedException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
