using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using Relativity.Services.Field;

namespace Relativity.Services.ItemListView
{
	/// <summary>
	/// Members without an Order are serialized before those that have one, in alphabetical order.
	/// </summary>
	[DataContract]
	public class ItemListView
	{
		[DataMember(Order = 0)]
	    public string Name { get; set; }

		[DataMember(Order = 1)]
		public int ArtifactId { get; set; }

		[DataMember(Order = 2)]
		public int Order { get; set; }

		[DataMember]
		public int[] FieldsIds { get; set; }

		[DataMember]
		public string[] Sorts { get; set; }

		[DataMember(Order = 9)]
		public bool RenderLinks { get; set; }

		[DataMember(Order = 10)]
		public bool HasConditions { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether gets or sets whether the view has permissions set to edit the view.
		///	This is not the same as permissions for editing the details of an ItemListView. This is the view's display
		///  properties.
		/// </summary>
		[DataMember(Order = 15)]
		public bool HasPermissionToEdit { get; set; }
		/// <summary>
		/// Gets or sets a single item (as opposed to an array of items) that will be grouped by the view. An example is email subject in the Conversations view.
		/// </summary>
		[DataMember(Order = 17)]
		public FieldRef GroupDefinitionField { get; set; }
	}
}
