using System;
using System.Linq;
using System.Runtime.Serialization;
using Relativity.Services.DataContracts.DTOs.Results.ObjectQuery;
using Relativity.Services.Field;

namespace Relativity.Services.ObjectQuery
{
	/// <summary>
	/// Represents the data in a query result.
	/// </summary>
	[DataContract]
	public class DataResult
	{
		/// <summary>
		/// Gets or sets the artifactID of the workspace in which the query was made.
		/// </summary>
		[DataMember]
		public int WorkspaceId { get; set; }

		/// <summary>
		/// Gets or sets the artifactName of the queried Object Type.
		/// </summary>
		[DataMember]
		public string ArtifactTypeName { get; set; }

		/// <summary>
		/// Gets or sets the artifactID of the queried Object Type.
		/// </summary>
		[DataMember]
		public int ArtifactTypeId { get; set; }

		/// <summary>
		/// Gets or sets the artifactGuids of the queried Object Type.
		/// </summary>
		[DataMember]
		public Guid[] ArtifactTypeGuids { get; set; }

		/// <summary>
		/// Gets or sets the number of results returned from the query.
		/// </summary>
		[DataMember]
		public int ResultCount { get; set; }

		/// <summary>
		/// Gets or sets the total number of results in the result set.
		/// </summary>
		[DataMember]
		public int TotalResultCount { get; set; }

		/// <summary>
		/// Gets or sets the index of the first item on the current page.
		/// </summary>
		[DataMember]
		public int CurrentStartIndex { get; set; }

		/// <summary>
		/// Gets or sets a string of the url to the previous page of results (if any).
		/// </summary>
		[DataMember]
		public string PreviousPage { get; set; }

		/// <summary>
		/// Gets or sets a string of the url to the next page of results (if any).
		/// </summary>
		[DataMember]
		public string NextPage { get; set; }

		/// <summary>
		/// Gets or sets a string of the token to be used on subsequent query calls using the next and previous pages.
		/// </summary>
		[DataMember]
		public string QueryToken { get; set; }

		/// <summary>
		/// Gets or sets the sample details of an executed query. This value is null if the query execution was run without sampling.
		/// </summary>
		[DataMember]
		public SampleDetails Sample { get; set; }

		/// <summary>
		/// Gets or sets the actual result data.
		/// </summary>
		[DataMember]
		public QueryDataItemResult[] DataResults { get; set; }

		/// <summary>
		/// Gets or sets an array of window results.
		/// </summary>
		[DataMember]
		public int[] Window { get; set; }

		/// <summary>
		/// Gets or sets an array of ranked result values.
		/// </summary>
		[DataMember]
		public double?[] RankWindow { get; set; }

		/// <summary>
		/// Uses the fully qualified FieldRef type from the Field namespace, which this file also
		/// imports.
		/// </summary>
		[DataMember]
		public Relativity.Services.Field.FieldRef Includes { get; set; }
	}
}
