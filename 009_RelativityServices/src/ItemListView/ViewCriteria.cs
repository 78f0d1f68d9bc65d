/*
 * One condition row of a view's criteria, serialized as a data contract. It holds the field it
 * tests, an operator and a value, the grouping parentheses, the boolean and not operators, and the
 * table, column and display names used to look the value up.
 */
namespace Relativity.Services.ItemListView
{
	using System.Net.Http;
	using System.Net.Http.Headers;
	using System.Runtime.Serialization;

	[DataContract]
	public class ViewCriteria
	{
		[DataMember]
		public int ViewCriteriaId { get; set; }

		[DataMember]
		public int ArtifactViewFieldId { get; set; }

		[DataMember]
		public int ViewId { get; set; }

		[DataMember]
		public string Operator { get; set; }

		[DataMember]
		public string Value { get; set; }

		[DataMember]
		public string ColumnName { get; set; }

		[DataMember]
		public string BeginParenthesis { get; set; }

		[DataMember]
		public string EndParenthesis { get; set; }

		[DataMember]
		public string BooleanOperator { get; set; }

		[DataMember]
		public bool NotOperator { get; set; }

		[DataMember]
		public string AssociatedObjectName { get; set; }

		[DataMember]
		public string TableName { get; set; }

		[DataMember]
		public string DataSourceIdField { get; set; }

		[DataMember]
		public string DataFieldName { get; set; }

		[DataMember]
		public string DisplayFieldName { get; set; }

		/// <summary>
		/// Nullable, so a row can stand alone or point to a parent criteria row by its id.
		/// </summary>
		[DataMember]
		public int? ParentViewCriteriaId { get; set; }
	}
}
