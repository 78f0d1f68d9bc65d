// Stands in for the platform's configuration library (kCura.Config): settings come from the application's config file.
using System.Collections;
using System.Configuration;

namespace kCura.Config
{
	public static class Config
	{
		/// <summary>Connection string of the instance database.</summary>
		public static string ConnectionString
		{
			get { return kCura.Data.RowDataGateway.Context.ConnectionStringFor(kCura.Data.RowDataGateway.Context.InstanceDatabase); }
		}
	}

	public static class Manager
	{
		/// <summary>The settings of a section: appSettings keys "section.name" (e.g. "Relativity.Core.KeplerServicesUri"), keyed by name.</summary>
		public static IDictionary GetConfig(string section)
		{
			var settings = new Hashtable();
			string prefix = section + ".";
			foreach (string key in ConfigurationManager.AppSettings.AllKeys)
			{
				if (key.StartsWith(prefix))
				{
					settings[key.Substring(prefix.Length)] = ConfigurationManager.AppSettings[key];
				}
			}
			return settings;
		}
	}
}
