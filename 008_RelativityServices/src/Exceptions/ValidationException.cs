using System;
using System.Net;

namespace Relativity.Services.Exceptions
{
	/// <summary>
	/// Raised when a request's values break a rule of the model.
	/// </summary>
	[Serializable]
	[FaultCode(HttpStatusCode.BadRequest)]
	public class ValidationException : ServiceException
	{
		public ValidationException(string message)
			: base(message)
		{
		}
	}
}
