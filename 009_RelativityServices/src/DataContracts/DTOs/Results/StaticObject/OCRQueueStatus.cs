/*
 * Serializable id and name pair for an OCR queue status, sent as a data contract.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.DataContracts.DTOs.Results.StaticObject
{
	[DataContract]
	public class OCRQueueStatus
	{
		[DataMember]
		public int Id { get; set; }
		
		[DataMember]
		public string Name { get; set; }
	}
}
