/*
 * Views response: a success flag and message, the list of full views, field references keyed by
 * int, and column widths keyed by string.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.ItemListView
{
	[DataContract]
	public class ItemListViewResultSet
	{
		[DataMember]
		public bool Success { get; set; }

		[DataMember]
		public string Message { get; set; }

		[DataMember]
		public List<ItemListView> Views { get; set; }
        
		[DataMember]
		public Dictionary<int, ItemListFieldRef> FieldCollection { get; set; }

		[DataMember]
		public Dictionary<string, int> ViewFieldWidthCollection { get; set; }
    }
}
