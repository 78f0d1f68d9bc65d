using System;
using System.Net;

namespace Relativity.Services.Exceptions
{
	/// <summary>
	/// Raised when request data can't be converted to the model it stands for.
	/// </summary>
	[Serializable]
	[FaultCode(HttpStatusCode.BadRequest)]
	public class ServiceSerializationException : ServiceException
	{
		public ServiceSerializationException(string message)
			: base(message)
		{
		}
	}
}
