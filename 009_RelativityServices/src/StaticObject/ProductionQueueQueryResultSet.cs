/*
 * One page of production queue items, with the number returned, the total available, and the start
 * index of this page.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Relativity.Services;

namespace Relativity.Services.StaticObject
{
	[DataContract]
	public class ProductionQueueQueryResultSet
	{
		[DataMember]
		public IEnumerable<ProductionQueueItem> DataResults { get; set; }

		[DataMember]
		public int ResultCount { get; set; }

		[DataMember]
		public int TotalResultCount { get; set; }

		[DataMember]
		public int CurrentStartIndex { get; set; }
	}
}
