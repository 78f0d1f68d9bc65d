/*
 * Branding queue states, given as an enum and as a serializable id and name pair.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.DataContracts.DTOs.Results.StaticObject
{
	/// <summary>
	/// The values are explicit, so their integers stay fixed if members are reordered. Error is
	/// 100, not the next number in sequence.
	/// </summary>
	public enum BrandingQueueStatusEnum
	{
		Waiting = 0,
		Processing = 1,
		PendingFinalize = 2,
		Error = 100
	}

	[DataContract]
	public class BrandingQueueStatus
	{
		[DataMember]
		public int Id { get; set; }
		
		[DataMember]
		public string Name { get; set; }
	}
}
