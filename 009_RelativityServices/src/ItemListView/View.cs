using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.ItemListView
{
	/// <summary>
	/// Active view definition; FieldsIds and Sorts describe what the list shows and in what order.
	/// </summary>
	[DataContract]
	public class View
	{
		[DataMember]
	    public string Name { get; set; }

		[DataMember]
		public int ArtifactId { get; set; }

		[DataMember]
		public int[] FieldsIds { get; set; }

		[DataMember]
		public string[] Sorts { get; set; }

		[DataMember]
		public bool RenderLinks { get; set; }

		[DataMember]
		public bool HasConditions { get; set; }

		[DataMember]
		public string GroupDefinitionFieldName { get; set; }

		/// <summary>
		/// Gets or sets query hint.
		/// </summary>
		[DataMember]
		public string QueryHint { get; set; }

		/// <summary>
		/// Gets or sets associated dashboard artifact id.
		/// </summary>
		[DataMember]
		public int? DashboardArtifactId { get; set; }
	}
}
