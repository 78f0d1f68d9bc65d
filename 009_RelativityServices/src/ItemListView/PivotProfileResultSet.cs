/*
 * Wraps the list of pivot profile references. The list is null until assigned.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using Relativity.Services.PivotProfile;

namespace Relativity.Services.ItemListView
{
	[DataContract]
	public class PivotProfileResultSet
	{
		[DataMember]
		public List<PivotProfileRef> PivotProfiles { get; set; }
	}
}
