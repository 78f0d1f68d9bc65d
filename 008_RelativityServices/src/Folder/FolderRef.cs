/*
 * A minimal folder reference: an artifact ID and a name, each tagged with a DataLocation
 * attribute.
 */
using Relativity.Kepler.Services;

namespace Relativity.Services.Folder
{
    [PDVMagic]
    public class FolderRef
    {
        public FolderRef()
        {
        }

        /// <summary>
        /// Sets only ArtifactID; Name stays null.
        /// </summary>
        public FolderRef(int artifactID)
        {
            ArtifactID = artifactID;
        }

        [DataLocation("Folder", "ArtifactID", "ArtifactID", FieldType.WholeNumber, (int)ArtifactType.Folder)]
        public int ArtifactID { get; set; }

        [DataLocation("Folder", "Name", "Name", FieldType.FixedLengthText, (int)ArtifactType.Folder)]
        public string Name { get; set; }
    }
}
