/*
 * Startup payload that bundles user settings, this namespace's PermissionResultSet, user
 * preferences and column widths. The explicit Order values fix the member order as listed.
 * UserSettingsResult holds the page length and whether filters show.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.StaticObject
{
	[DataContract]
	public class StartupInfoResultSet
	{

		[DataMember(Order = 0)]
		public UserSettingsResult UserSettings { get; set; }
		[DataMember(Order = 1)]
		public PermissionResultSet Permissions { get; set; }
		/// <summary>
		/// Typed object, so any shape can be sent and readers must check its runtime type.
		/// </summary>
		[DataMember(Order = 2)]
		public Object UserPreferences { get; set; }
		[DataMember(Order = 3)]
		public Dictionary<string, int> ViewFieldWidthCollection { get; set; }
	}

	[DataContract]
	public class UserSettingsResult
	{
		[DataMember]
		public int ItemListPageLength { get; set; }
		[DataMember]
		public bool ShowFilters { get; set; }
	}
}
