/*
 * Full dashboard record sent over the wire: id, name, sort order, the dashboard data as one
 * string, and a permission set of nullable flags.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.DataContracts.DTOs.ItemListView
{
	[DataContract]
	public class Dashboard
	{
		[DataMember]
		public int ArtifactId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public int Order { get; set; }

		[DataMember]
		public string DashboardData { get; set; }
		
		[DataMember]
		public PermissionSetForObjectType Permissions { get; set; }
	}
}
