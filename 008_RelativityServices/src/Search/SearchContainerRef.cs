namespace Relativity.Services.Search
{
    using Relativity.Kepler.Services;

    /// <summary>
    /// A reference to a Search Container.  Could include what's in a View or PDV ExtendedSearchContainer contract.  
    /// </summary>
    public class SearchContainerRef
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SearchContainerRef()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="artifactID">ID of Search Container</param>
        public SearchContainerRef(int artifactID)
        {
            // Name is left null here; the ref carries only the ID until Name is filled from the
            // ExtendedSearchContainer Name column mapped below.
            this.ArtifactID = artifactID;
        }

        /// <summary>
        /// The Artifact ID of the Search Container.
        /// </summary>
        [DataLocation("ExtendedSearchContainer", "ArtifactID", "ArtifactID", FieldType.WholeNumber, (int)ArtifactType.SearchContainer, "", "", "", "ArtifactID")]
        public int ArtifactID { get; set; }

        /// <summary>
        /// The Name of the Search Container.
        /// </summary>
        [DataLocation("ExtendedSearchContainer", "Name", "Name", FieldType.FixedLengthText, (int)ArtifactType.SearchContainer, "", "", "", "Name")]
        public string Name { get; set; }
    }
}
