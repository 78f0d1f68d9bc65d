/*
 * One page of workspace upgrade queue items, with the page count, the total count and the index of
 * the page's first item.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Relativity.Services;

namespace Relativity.Services.StaticObject
{
	[DataContract]
	public class WorkspaceUpgradeQueueQueryResultSet
	{
		[DataMember]
		public IEnumerable<WorkspaceUpgradeQueueItem> DataResults { get; set; }

		[DataMember]
		public int ResultCount { get; set; }

		[DataMember]
		public int TotalResultCount { get; set; }

		[DataMember]
		public int CurrentStartIndex { get; set; }
	}
}
