/*
 * Identifies a group by artifact ID and name; the int constructor sets only the ID.
 */
namespace Relativity.Services.Group
{
	public class GroupRef
	{
		public GroupRef()
		{
		}

		public GroupRef(int artifactID)
		{
			ArtifactID = artifactID;
		}

		public int ArtifactID { get; set; }

		public string Name { get; set; }
	}
}
