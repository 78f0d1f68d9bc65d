/*
 * One page of worker manager queue items, with the count for the page, the total count and the
 * start index.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Relativity.Services;

namespace Relativity.Services.StaticObject
{
	[DataContract]
	public class WorkerManagerQueueQueryResultSet
	{
		[DataMember]
		public IEnumerable<WorkerManagerQueueItem> DataResults { get; set; }

		[DataMember]
		public int ResultCount { get; set; }

		[DataMember]
		public int TotalResultCount { get; set; }

		[DataMember]
		public int CurrentStartIndex { get; set; }
	}
}
