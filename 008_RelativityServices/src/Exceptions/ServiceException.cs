using System;
using System.Runtime.Serialization;

namespace Relativity.Services.Exceptions
{
	/// <summary>
	/// Base of the faults a service reports to its caller.
	/// </summary>
	[Serializable]
	public class ServiceException : Exception
	{
		public ServiceException()
		{
		}

		public ServiceException(string message)
			: base(message)
		{
		}

		public ServiceException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected ServiceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
