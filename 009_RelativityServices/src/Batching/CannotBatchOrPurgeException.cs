using System;
using System.Net;
using System.Runtime.Serialization;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Batching
{
	/// <summary>
	/// Exception thrown if there are mutual dependencies in related items (ex. select the parent and chidren only) or the mass oper
	/// does not support batching or if the mass oper supports batching, but the user is not using the Data_Grid endpoint.
	/// </summary>
	[Serializable]
	[FaultCode(HttpStatusCode.BadRequest)]
	public class CannotBatchOrPurgeException : ServiceException
	{
		/// <summary>
		/// Initializes a new instance of the CannotBatchOrPurgeException class.
		/// </summary>
		public CannotBatchOrPurgeException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the CannotBatchOrPurgeException class with the specified message.
		/// </summary>
		/// <param name="message">The message string.</param>
		public CannotBatchOrPurgeException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the CannotBatchOrPurgeException class with a specified error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		public CannotBatchOrPurgeException(string message, Exception innerException)
			: base(message, innerException)
		{ }

		/// <summary>
		/// Initializes a new instance of the CannotBatchOrPurgeException class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected CannotBatchOrPurgeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
