/*
 * Holds a server type's ArtifactID and Name, with no attribute mappings.
 */
namespace Relativity.Services.ResourceServer
{
	public class ResourceServerTypeRef
	{
		public int ArtifactID { get; set; }
		public string Name { get; set; }
	}
}
