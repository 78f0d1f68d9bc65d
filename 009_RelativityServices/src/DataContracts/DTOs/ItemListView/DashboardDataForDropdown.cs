/*
 * A lighter dashboard record than Dashboard, for a dropdown: it drops the dashboard data string
 * and adds the names of associated locked applications.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.DataContracts.DTOs.ItemListView
{
	[DataContract]
	public class DashboardDataForDropdown
	{
		public DashboardDataForDropdown()
		{
			// Objects made with new start with an empty list instead of null, so code that adds
			// names needs no null check.
			this.AssociatedLockedApplications = new List<string>();
		}

		[DataMember]
		public int ArtifactId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public int Order { get; set; }
		
		[DataMember]
		public PermissionSetForObjectType Permissions { get; set; }

		[DataMember]
		public List<string> AssociatedLockedApplications { get; set; }
	}
}
