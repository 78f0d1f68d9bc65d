namespace Relativity.Services.DataContracts.DTOs.Results.ObjectQuery
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents relevant data generated from the random sampling process of a query execution.
	/// </summary>
	[DataContract]
	public class SampleDetails
	{
		/// <summary>
		/// Gets or sets the number of rows randomly sampled.
		/// </summary>
		[DataMember]
		public int? SampleSize { get; set; }

		/// <summary>
		/// Gets or sets the number of rows in the total population that was sampled.
		/// </summary>
		[DataMember]
		public int? UniverseSize { get; set; }

		/// <summary>
		/// Gets or sets the token associated with the sampling process and final sampled result set.    
		/// This field is also used as a query result token for obtaining additional pages of results.
		/// </summary>
		[DataMember]
		public string Token { get; set; }
	}
}
