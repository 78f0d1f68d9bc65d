/*
 * Holds authentication type names and the session settings read from the web.config sessionState
 * section. The timeout and cookie name are read on first access and kept in static fields shared
 * by the whole app domain, with -1 and null as not-yet-read markers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Configuration;
using Relativity.API;

/*
	This class exists so we can have better unit tests of custom pages
	DO NOT use these constants without doing unit tests of the consuming code
*/

namespace Relativity.CustomPages
{
	public sealed class Constants
	{
		private static int _sessionTimeout = -1;

		private static string _cookieName = null;

		internal static string CookieName
		{
			get
            {
                if (_cookieName == null)
                {
                    _cookieName = GetSessionCookieNameFromConfig();
                }
                return _cookieName;
            }
		}

		internal static int SessionTimeout
		{
			get
			{
				if (_sessionTimeout == -1)
				{
					_sessionTimeout = GetSessionTimeoutFromConfig();
				}
				return _sessionTimeout;
			}
		}

		internal const string _COOKIE_AUTHENTICATION_TYPE = "Cookies";

		internal const string _BEARER_AUTHENTICATION_TYPE = "Bearer";

		internal static string _USER_INFO_OBJECT_NAME = "UserInfo";

		public Constants() { }

		/// <summary>
		/// Overwrites the shared static timeout for every caller, not just this instance; any value
		/// other than -1 stops the config from being read.
		/// </summary>
		protected internal Constants(int sessionTimeout)
		{
			_sessionTimeout = sessionTimeout;
		}
		
		private static int GetSessionTimeoutFromConfig()
		{
			// TotalMinutes is converted to a whole int, so a 20-minute sessionState timeout gives
			// 20.
			return Convert.ToInt32(((SessionStateSection)WebConfigurationManager.GetWebApplicationSection("system.web/sessionState")).Timeout.TotalMinutes);
		}

		private static string GetSessionCookieNameFromConfig()
		{
			return ((SessionStateSection)WebConfigurationManager.GetWebApplicationSection("system.web/sessionState")).CookieName;
		}
	}
}
