/*
 * A minimal matter reference with an artifact ID and a name, each tagged with a DataLocation
 * attribute, plus constructors for an empty reference or one with only an ID.
 */
using Relativity.Kepler.Services;

namespace Relativity.Services.Matter
{
	public class MatterRef
	{
		public MatterRef()
		{
		}

		public MatterRef(int artifactID)
		{
			ArtifactID = artifactID;
		}

        [DataLocation("ExtendedMatter", "ArtifactID", "ArtifactID", FieldType.WholeNumber, (int)ArtifactType.Matter)]
		public int ArtifactID { get; set; }

		[DataLocation("ExtendedMatter", "Name", "Name", FieldType.FixedLengthText, (int)ArtifactType.Matter)]
		public string Name { get; set; }
	}
}
