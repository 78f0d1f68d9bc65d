using System;
using System.Web;
using Relativity.CustomPages.Exceptions;
using Relativity.API;

namespace Relativity.CustomPages
{
	[Serializable]
	public class CSRFManager : ICSRFManager
	{
		public string CSRFHeaderName
		{
			get
			{
				//this value will absolutely never change.  DO NOT change this
				return "X-CSRF-Header";
			}
		}

		public string CSRFToken
		{
			get
			{
				return GetCookieValue("CSRFHolder");
			}
		}

		//This method is just for convenience.  It calls CheckAgainstCSRF for you.
		public void CheckCSRF()
		{
			// Reads the same header name that CSRFHeaderName exposes. A missing header becomes
			// empty and fails the check.
			var csrf = GetHeaderValue("X-CSRF-Header");
			CheckAgainstCSRF(csrf);
		}
		
		//this actual checks the value given against the Cookie stored CSRF on the Helper
		public void CheckAgainstCSRF(string csrf)
		{
			string actualCSRF = this.CSRFToken;
			// Each failing condition sets one bit, and the total goes into the message. A cookie
			// present but header missing gives 2|4 = 6. Both missing gives 3, since two empty
			// strings compare equal.
			int flags = 0;

			if (String.IsNullOrEmpty(actualCSRF))
			{
				flags = flags | 0x01;
			}
			if (String.IsNullOrEmpty(csrf))
			{
				flags = flags | 0x02;
			}
			if (!String.Equals(actualCSRF, csrf, StringComparison.InvariantCulture))
			{
				flags = flags | 0x04;
			}

			if (flags != 0)
			{
				throw new Exceptions.AccessDeniedException(String.Format("Security Check Failure: {0}", flags)); //DO NOT give any more information than this
			}
		}

		/// <summary>
		/// A missing cookie reads as empty, so CheckAgainstCSRF reports it through bit 0x01 rather
		/// than failing on null.
		/// </summary>
		private string GetCookieValue(string cookieName)
		{
			HttpCookie cookie = HttpContext.Current.Request.Cookies[cookieName];
			if (cookie == null)
			{
				return string.Empty;
			}
			return cookie.Value;
		}

		private string GetHeaderValue(string headerName)
		{
			return HttpContext.Current.Request.Headers.Get(headerName) ?? string.Empty;
		}
	}
}
