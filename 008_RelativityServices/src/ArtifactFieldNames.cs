namespace Relativity.Services
{
	/// <summary>
	/// Other field-name classes derive from this one, so these constants are reachable through each
	/// of them, for example ClientFieldNames.Notes.
	/// </summary>
	public class ArtifactFieldNames
	{
		/// <summary>
		/// This field is for system metadata. Use only with read-only queries.
		/// </summary>
		public const string SystemCreatedBy = "System Created By";
		 
		/// <summary>
		/// This field is for system metadata. Use only with read-only queries.
		/// </summary>
		public const string SystemCreatedOn = "System Created On";
			
			/// <summary>
			/// This field is for system metadata. Use only with read-only queries.
			/// </summary>		
			public const string SystemLastModifiedBy = "System Last Modified By";
		
		/// <summary>
		/// This field is for system metadata. Use only with read-only queries.
		/// </summary>
		public const string SystemLastModifiedOn = "System Last Modified On";

		public const string TextIdentifier = "Relativity Text Identifier";
		public const string Keywords = "Keywords";
		public const string Notes = "Notes";
	}
}
