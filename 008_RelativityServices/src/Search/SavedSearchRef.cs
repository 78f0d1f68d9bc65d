namespace Relativity.Services.Search
{
    using System;
    using Relativity.Kepler.Services;

    /// <summary>
    /// A saved search reference
    /// </summary>
    public class SavedSearchRef
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SavedSearchRef()
        {
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="artifactID">ID of saved search</param>
        public SavedSearchRef(int artifactID)
        {
            // Name and SearchType are left null, so GetSearchType returns null for a ref built
            // only from an ID.
            this.ArtifactID = artifactID;
        }

        /// <summary>
        /// Artifact ID of the search
        /// </summary>
        public int ArtifactID { get; set; }

        /// <summary>
        /// Name of the search
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Search type of search
        /// </summary>
        public string SearchType { get; set; }

        /// <summary>
        /// Gets type of saved search
        /// </summary>
        public Type GetSearchType()
        {
            // Null stays the result for a null or empty SearchType and for any string not matched
            // below, so callers must handle a null Type.
            Type retval = null;
            if (!string.IsNullOrEmpty(this.SearchType))
            {
                // The match is exact and case-sensitive; these strings must be kept the same as
                // the SearchTypes constants and the ones the subclass constructors assign.
                switch (this.SearchType)
                {
                    case "AnalyticsSearch":
                        retval = typeof(AnalyticsSearch);
                        break;
                    case "dtSearch":
                        retval = typeof(dtSearch);
                        break;
                    case "KeywordSearch":
                        retval = typeof(KeywordSearch);
                        break;
                    case "DataGridSearch":
                        retval = typeof(DataGridSearch);
                        break;
                }
            }

            return retval;
        }
    }
}
