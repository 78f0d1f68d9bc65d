/*
 * One page of branding queue items. ResultCount counts this page, TotalResultCount counts the
 * whole set, and CurrentStartIndex marks where the page begins.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Relativity.Services;

namespace Relativity.Services.StaticObject
{
	[DataContract]
	public class BrandingQueueQueryResultSet
	{
		[DataMember]
		public IEnumerable<BrandingQueueItem> DataResults { get; set; }

		[DataMember]
		public int ResultCount { get; set; }

		[DataMember]
		public int TotalResultCount { get; set; }

		[DataMember]
		public int CurrentStartIndex { get; set; }
	}
}
