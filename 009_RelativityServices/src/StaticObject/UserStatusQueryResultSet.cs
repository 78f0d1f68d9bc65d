/*
 * One page of user status items, with the number on this page, the total across all pages, and the
 * index where this page begins.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.StaticObject
{
	[DataContract]
	public class UserStatusQueryResultSet
	{
		[DataMember]
		public IEnumerable<UserStatusListItem> DataResults { get; set; }
		[DataMember]
		public int ResultCount { get; set; }
		[DataMember]
		public int TotalResultCount { get; set; }
		[DataMember]
		public int CurrentStartIndex { get; set; }
	}
}
