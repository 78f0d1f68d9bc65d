/*
 * Pairs the full record of the active dashboard with the lighter dropdown records of the listed
 * dashboards, so one response carries both.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using Relativity.Services.DataContracts.DTOs.ItemListView;

namespace Relativity.Services.ItemListView
{
	[DataContract]
	public class DashboardResultSet
	{
		[DataMember]
		public Dashboard ActiveDashboard{ get; set; }

		[DataMember]
		public List<DashboardDataForDropdown> Dashboards { get; set; }
    }
}
