/*
 * One page of OCR queue items, with the counts for this page and for the whole set and the index
 * where the page starts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Relativity.Services;

namespace Relativity.Services.StaticObject
{
	[DataContract]
	public class OCRQueueQueryResultSet
	{
		[DataMember]
		public IEnumerable<OCRQueueItem> DataResults { get; set; }

		[DataMember]
		public int ResultCount { get; set; }

		[DataMember]
		public int TotalResultCount { get; set; }

		[DataMember]
		public int CurrentStartIndex { get; set; }
	}
}
