using System.Runtime.Serialization;
using Relativity.Services.DataContracts.DTOs;
using Relativity.Services.DataContracts.DTOs.Support;

namespace Relativity.Services.ObjectQuery
{
	/// <summary>
	/// Represents all the parameters used for a Query
	/// </summary>
	[DataContract]
	public class Query
	{
		/// <summary>
		/// Gets or sets an array of FieldArtifactIDs.
		/// </summary>
		[DataMember]
		public string[] Fields { get; set; }

		/// <summary>
		/// Gets or sets the Condition SQL string.
		/// </summary>
		[DataMember]
		public string Condition { get; set; }

		/// <summary>
		/// Gets or sets the Sort SQL string.
		/// </summary>
		[DataMember]
		public string[] Sorts { get; set; }

		/// <summary>
		/// Gets or sets the relational field.
		/// </summary>
		[DataMember]
		public string RelationalField { get; set; }

		/// <summary>
		/// Gets or sets the dashboard row condition.
		/// </summary>
		[DataMember]
		public string RowCondition { get; set; }

		/// <summary>
		/// Gets or sets the Search Provider Condition.
		/// </summary>
		[DataMember]
		public SearchProviderCondition SearchProviderCondition { get; set; }

		/// <summary>
		/// Gets or sets sample parameters.
		/// </summary>
		[DataMember]
		public SampleParameters SampleParameters { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether or not the search results should contain a sliding window of artifact ids containing the active artifact id
		/// </summary>
		[DataMember]
		public bool? IncludeIdWindow { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether or not to truncate for long text fields.
		/// </summary>
		[DataMember]
		public bool? TruncateTextFields { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether or not to convert number field values to a string.
		/// </summary>
		[DataMember]
		public bool? ConvertNumberFieldValuesToString { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether or not the query should be ran as an ad hoc query.
		/// </summary>
		[DataMember]
		public bool? IsAdHocQuery { get; set; }

		/// <summary>
		/// Gets or sets ExecutingSavedSearchId.
		/// </summary>
		[DataMember]
		public int? ExecutingSavedSearchId { get; set; }

		/// <summary>
		/// Gets or sets ExecutingViewId.
		/// </summary>
		[DataMember]
		public int? ExecutingViewId { get; set; }

		/// <summary>
		/// Gets or sets ActiveArtifactId.
		/// </summary>
		[DataMember]
		public int? ActiveArtifactId { get; set; }

		/// <summary>
		/// Gets or sets the document artifact id that will serve as the rank of documents specified in result set.
		/// </summary>
		[DataMember]
		public string RankSortOrder { get; set; }

		/// <summary>
		/// Carried through unchanged with the query; it has no effect on which members are
		/// serialized.
		/// </summary>
		[DataMember]
		public string QueryHint { get; set; }
	}
}
