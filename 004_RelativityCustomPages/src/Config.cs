/*
 * Reads service URLs from the Relativity.Core configuration, loaded once per app domain on first
 * use. A missing key makes ToString throw; a malformed URL makes Uri throw.
 */
using System;
using System.Collections;

namespace Relativity.CustomPages
{
	class Config
	{
		private static Lazy<IDictionary> _config = new Lazy<IDictionary>(() => kCura.Config.Manager.GetConfig("Relativity.Core"));

		public static Uri GetServicesURL()
		{
			return new Uri(_config.Value["RelativityServicesPath"].ToString());
		}

		public static Uri GetRESTServiceUrl()
		{
			return new Uri(_config.Value["KeplerServicesUri"].ToString());
		}

		public static string RelativityInstanceUrl()
		{
			return _config.Value["RelativityInstanceURL"].ToString();
		}
	}
}
