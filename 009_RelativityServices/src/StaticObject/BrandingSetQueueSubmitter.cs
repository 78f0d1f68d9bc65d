/*
 * Serializable user id and name of whoever submitted a branding set to the queue.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.StaticObject
{
	[DataContract]
	public class BrandingSetQueueSubmitter
	{
		[DataMember]
		public int UserID { get; set; }
		[DataMember]
		public string Name { get; set; }
	}
}
