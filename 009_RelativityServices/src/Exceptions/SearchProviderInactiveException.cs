/*
 * Service exception for an inactive search provider, which the FaultCode attribute maps to HTTP
 * 400 Bad Request.
 */
using System;
using System.Runtime.Serialization;

namespace Relativity.Services.Exceptions
{
	[Serializable]
	[FaultCode(System.Net.HttpStatusCode.BadRequest)]
	public class SearchProviderInactiveException : ServiceException
	{
		public SearchProviderInactiveException()
		{
		}

		public SearchProviderInactiveException(string message)
			: base(message)
		{
		}

		public SearchProviderInactiveException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Deserialization constructor that lets the exception be rebuilt from serialized data, as
		/// Serializable exceptions require.
		/// </summary>
		protected SearchProviderInactiveException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
