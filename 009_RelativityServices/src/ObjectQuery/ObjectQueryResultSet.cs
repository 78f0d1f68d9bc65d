namespace Relativity.Services.ObjectQuery
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents the data returned from a Query.
	/// </summary>
	[DataContract]
	public class ObjectQueryResultSet
	{
		/// <summary>
		/// Gets or sets a value indicating whether the Query was successful.
		/// </summary>
		[DataMember]
		public bool Success { get; set; }

		/// <summary>
		/// Gets or sets the result message of the query.
		/// </summary>
		[DataMember]
		public string Message { get; set; }

		/// <summary>
		/// Gets or sets the data results from the Query.
		/// </summary>
		[DataMember]
		public DataResult Data { get; set; }
	}
}
