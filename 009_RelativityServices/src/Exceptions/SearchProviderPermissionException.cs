/*
 * Service exception for a search provider permission failure, reported through FaultCode as HTTP
 * 400 Bad Request rather than a forbidden status.
 */
using System;
using System.Runtime.Serialization;

namespace Relativity.Services.Exceptions
{
	[Serializable]
	[FaultCode(System.Net.HttpStatusCode.BadRequest)]
	public class SearchProviderPermissionException : ServiceException
	{
		public SearchProviderPermissionException()
		{
		}

		public SearchProviderPermissionException(string message)
			: base(message)
		{
		}

		public SearchProviderPermissionException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Deserialization constructor that rebuilds the exception from serialized data, as
		/// Serializable exceptions need.
		/// </summary>
		protected SearchProviderPermissionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
