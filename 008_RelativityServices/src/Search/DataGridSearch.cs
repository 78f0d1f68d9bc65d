using System;
using System.Collections.Generic;
using System.Diagnostics;
using Relativity.Services.DashboardObject;
using Relativity.Services.User;

namespace Relativity.Services.Search
{
    /// <summary>
    /// DataGridSearch models a Relativity Legacy (Data Grid) Search save search artifact.
    /// </summary>
    [DebuggerDisplay("{ArtifactID} {Name}")]
    public class DataGridSearch : SavedSearchRef, ISavedSearch, RelativityApplication.IRelativityApplicationAssociable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DataGridSearch()
        {
            // Unlike the other search types, this constructor creates no SearchIndex, and its
            // setter is internal, so callers outside this assembly always see it as null.
            this.SearchFolders = new List<Folder.FolderRef>();
            this.Fields = new List<Field.FieldRef>();
            this.Sorts = new List<Sort>();
            this.SearchCriteria = new CriteriaCollection();
            this.SearchContainer = new SearchContainerRef();
            this.Owner = new UserRef();
            this.RelativityApplications = new List<RelativityApplication.RelativityApplicationRef>();

            // Must match the "DataGridSearch" case in SavedSearchRef.GetSearchType and
            // SearchTypes.DATAGRID, or the type lookup returns null for this search.
            this.SearchType = "DataGridSearch";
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
        /// Search Criteria
        /// </summary>
        public CriteriaCollection SearchCriteria { get; set; }
        
        /// <summary>
        /// Search result field view options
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
		/// Search query string for a Westlaw or keyword search
		/// </summary>
		public string SearchText { get; set; }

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
        /// Read-only Analytics index that the search is set to use
        /// </summary>
        public SearchIndex.SearchIndexRef SearchIndex { get; internal set; }

        /// <summary>
        /// The dashboard attached to the Saved Search, or unset to delete that dashboard.
        /// </summary>
        public DashboardRef Dashboard { get; set; }
    }
}
