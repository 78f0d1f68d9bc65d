/*
 * Exception tagged with an HTTP 404 fault code. The parameterless constructor supplies a default
 * message, and the protected constructor restores an instance from serialized data.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Security.Exceptions
{	[Serializable]
	[FaultCode(HttpStatusCode.NotFound)]
	public class ItemNotFoundException : Exception
	{
		public ItemNotFoundException()
			: base("Requested item cannot be found")
		{
		}

		public ItemNotFoundException(string message)
			: base(message)
		{
		}

		public ItemNotFoundException(string message, Exception inner)
			: base(message, inner)
		{
		}

		protected ItemNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
