using System;
using System.Collections.Generic;
using System.Diagnostics;
using Relativity.Services.DashboardObject;
using Relativity.Services.SearchIndex;
using Relativity.Services.User;


namespace Relativity.Services.Search
{
    /// <summary>
    /// AnalyticsSearch models a Relativity Analytics Search save search artifact.
    /// </summary>
    [DebuggerDisplay("{ArtifactID} {Name}")]
    public class AnalyticsSearch : SavedSearchRef, ISavedSearch, RelativityApplication.IRelativityApplicationAssociable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AnalyticsSearch()
        {
            // Every collection and reference is created up front so callers can add to or read
            // them without null checks on a freshly built search.
            this.SearchFolders = new List<Folder.FolderRef>();
            this.Fields = new List<Field.FieldRef>();
            this.Sorts = new List<Sort>();
            // Starts as an empty collection, which is itself a list with no conditions, so an
            // unedited search carries no criteria.
            this.SearchCriteria = new CriteriaCollection();
            this.SearchContainer = new SearchContainerRef();
            this.Owner = new UserRef();
            this.RelativityApplications = new List<RelativityApplication.RelativityApplicationRef>();
            // An empty index ref has ArtifactID zero, which is not a real index; callers must set
            // a real ID before the search can run against an index.
            this.SearchIndex = new SearchIndexRef();

            // This string must match the "AnalyticsSearch" case in SavedSearchRef.GetSearchType
            // and SearchTypes.ANALYTICS, or the type lookup returns null for this search.
            this.SearchType = "AnalyticsSearch";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="artifactId">ID of the saved search</param>
        public AnalyticsSearch(int artifactId) : this()
        {
            // Chains to the parameterless constructor first so every collection is still created
            // and SearchType is still set before the ID is assigned.
            this.ArtifactID = artifactId;
        }

        /// <summary>
        /// Artifact type id of saved search artifact type
        /// </summary>
        public int ArtifactTypeID { get; set; }

        /// <summary>
        /// Saved search container
        /// </summary>
        public SearchContainerRef SearchContainer { get; set; }

        /// <summary>
        /// Saved search owner
        /// </summary>
        public UserRef Owner { get; set; }

        /// <summary>
        /// Analytics index the search is set to use
        /// </summary>
        public SearchIndexRef SearchIndex { get; set; }

        /// <summary>
        /// Optional field to return in addition to the criteria fields
        /// </summary>
        public Field.FieldRef Includes { get; set; }

        /// <summary>
        /// Search scope
        /// </summary>
        public ScopeType Scope { get; set; }

        /// <summary>
        /// A list of selected data sources in the search
        /// </summary>
        public List<Folder.FolderRef> SearchFolders { get; set; }

        /// <summary>
        /// Saved search setting to require a manual run
        /// </summary>
        public bool RequiresManualRun { get; set; }

        /// <summary>
        /// Search criteria
        /// </summary>
        public CriteriaCollection SearchCriteria { get; set; }

        /// <summary>
        /// Search result view fields
        /// </summary>
        public List<Field.FieldRef> Fields { get; set; }

        /// <summary>
        /// Sort options
        /// </summary>
        public List<Sort> Sorts { get; set; }

        /// <summary>
        /// The hint to be infected into the search query
        /// </summary>
        public string QueryHint { get; set; }

        /// <summary>
        /// Whether or not the result set should be sorted by rank
        /// </summary>
        public bool SortByRank { get; set; }

        /// <summary>
        /// Keywords to use in an INVESTIGATE search
        /// </summary>
        public string KeywordsText { get; set; }

        /// <summary>
        /// Concepts text to use in INVESTIGATE search
        /// </summary>
        public string ConceptsText { get; set; }

        /// <summary>
        /// The number of concepts neighbors to return
        /// Possible settings are
        /// -1 return all concepts
        /// 0 return no concepts
        /// 1-N number of concepts to return
        /// </summary>
        public string MinimumConceptRank { get; set; }

        /// <summary>
        /// Fuzziness level of the search. Applies to INVESTIGATE searches
        /// </summary>
        public int FuzzinessLevel { get; set; }

        /// <summary>
        /// Simple misspelling search term (not currently used)
        /// </summary>
        public string Keywords { get; set; }

        /// <summary>
        /// Search notes
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// List of relativity application that this search is a member of.
        /// </summary>
        public List<RelativityApplication.RelativityApplicationRef> RelativityApplications { get; set; }

        /// <summary>
        /// Artifact ID of the user that created the search
        /// </summary>
        public UserRef SystemCreatedBy { get; set; }

        /// <summary>
        /// The date the search was created
        /// </summary>
        public DateTime? SystemCreatedOn { get; set; }

        /// <summary>
        /// Artifact ID of the user that last modified the search
        /// </summary>
        public UserRef SystemLastModifiedBy { get; set; }

        /// <summary>
        /// The date the search was last modified
        /// </summary>
        public DateTime? SystemLastModifiedOn { get; set; }

        /// <summary>
        /// The dashboard attached to the Saved Search, or unset to delete that dashboard.
        /// </summary>
        public DashboardRef Dashboard { get; set; }
    }
}
