namespace Relativity.Services.ObjectQuery
{
	using System.Runtime.Serialization;
	using Relativity.Services.Permission;

	/// <summary>
	/// Represent the result of the Query Data Item query
	/// </summary>
	[DataContract]
	public class QueryDataItemResult : DataItemResult
	{
		/// <summary>
		/// Gets or sets the permissions associated with the DataItem.
		/// </summary>
		[DataMember]
		public PermissionType[] Permissions { get; set; }
	}
}
