namespace Relativity.Services
{
	/// <summary>
	/// Does not derive from ArtifactFieldNames, so only ArtifactID is available through this class.
	/// </summary>
	public class ArtifactQueryFieldNames
	{
		/// <summary>
		/// This field is for system metadata. Use only with read-only queries.
		/// </summary>
		public const string ArtifactID = "Artifact ID";
	}
}
