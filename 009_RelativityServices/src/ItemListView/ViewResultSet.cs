/*
 * Like ItemListViewResultSet, but carries one active View and dropdown records instead of full
 * views, with the same field and width dictionaries.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.ItemListView
{
	[DataContract]
	public class ViewResultSet
	{
		[DataMember]
		public View ActiveView { get; set; }

		[DataMember]
		public List<ViewDataForDropdown> Views { get; set; }

		[DataMember]
		public Dictionary<int, ItemListFieldRef> FieldCollection { get; set; }

		[DataMember]
		public Dictionary<string, int> ViewFieldWidthCollection { get; set; }
	}
}
