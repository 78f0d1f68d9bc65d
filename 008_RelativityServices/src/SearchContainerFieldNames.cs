/*
 * Search container field name strings layered on the inherited system metadata names.
 */
namespace Relativity.Services
{
	public class SearchContainerFieldNames : ArtifactFieldNames
	{
		public const string Name = "Name";
		public const string ParentName = "ParentName";
		public const string ParentArtifactID = "ParentArtifactID";
	}
}
