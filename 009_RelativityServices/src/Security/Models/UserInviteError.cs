/*
 * Records a failed invitation: the user id, the exception and an HTTP status code.
 */
using System;
using System.Net;

namespace Relativity.Services.Security.Models
{
	
	public class UserInviteError
	{		
		public int UserId { get; set; }

		public Exception Exception { get; set; }

		public HttpStatusCode StatusCode { get; set; }

	}
}
