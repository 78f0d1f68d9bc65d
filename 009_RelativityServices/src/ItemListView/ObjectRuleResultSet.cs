/*
 * Wraps the list of ObjectRule items, sent as one data contract.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.ItemListView
{
	[DataContract]
	public class ObjectRuleResultSet
	{
		[DataMember]
		public List<ObjectRule> ObjectRules { get; set; }
	}
}
