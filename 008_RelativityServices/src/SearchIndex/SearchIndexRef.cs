namespace Relativity.Services.SearchIndex
{
    /// <summary>
    /// This is a container to represent a Relativity Analytics index.
    /// </summary>
    public class SearchIndexRef
    {
        /// <summary>
        /// Default Constructor for the case when an empty SearchIndexRef should be returned
        /// </summary>
        public SearchIndexRef()
        {
        }

        /// <summary>
        /// This Constructor for the case when a SearchIndexRef for a particular artifact ID should be returned
        /// </summary>
        /// <param name="artifactID">Artifact ID of requested SearchIndex</param>
        public SearchIndexRef(int artifactID)
        {
            // Only the ID is set here; Name stays null until something else fills it, so a ref
            // built this way identifies an index but cannot be shown by name.
            this.ArtifactID = artifactID;
        }

        /// <summary>
        /// The search index's artifact ID.
        /// </summary>
        public int ArtifactID { get; set; }

        /// <summary>
        /// The name of the search index.
        /// </summary>
        public string Name { get; set; }
    }
}
