using System;
using System.Net;

namespace Relativity.Services.Exceptions
{
	/// <summary>
	/// Names the HTTP status code a fault is answered with.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class FaultCodeAttribute : Attribute
	{
		public FaultCodeAttribute(HttpStatusCode statusCode)
		{
			StatusCode = statusCode;
		}

		public HttpStatusCode StatusCode { get; }
	}
}
