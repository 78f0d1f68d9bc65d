/*
 * Permission flags for one object type. Each flag is a nullable bool, so null (not set) is
 * distinct from an explicit false.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.DataContracts.DTOs.ItemListView
{
	[DataContract]
	public class PermissionSetForObjectType
	{
		[DataMember]
		public bool? View { get; set; }

		[DataMember]
		public bool? Edit { get; set; }

		[DataMember]
		public bool? Delete { get; set; }

		[DataMember]
		public bool? Secure { get; set; }

		[DataMember]
		public bool? Add { get; set; }
	}
}
