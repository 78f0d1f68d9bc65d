/*
 * Four capability flags sent as a data contract. Each flag is false in a new instance until it is
 * set.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.StaticObject
{
	[DataContract]
	public class PermissionResultSet
	{
		[DataMember]
		public bool CanChangeQueuePriority { get; set; }
		[DataMember]
		public bool CanAccessServerTab { get; set; }
		[DataMember]
		public bool CanForceUserLogout { get; set; }
		[DataMember]
		public bool CanSendMessage { get; set; }
	}
}
