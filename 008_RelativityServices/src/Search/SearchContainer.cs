namespace Relativity.Services.Search
{
    using System;
    using Relativity.Kepler.Services;
    using Relativity.Services.User;

    /// <summary>
    /// A model to represent a Search Container.  Only applies to DTOs with PDV ExtendedSearchContainer.
    /// </summary>
    [PDVMagic]
    public class SearchContainer : SearchContainerRef
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SearchContainer()
        {
            // The parent ref is created empty so its ID and name can be filled from the two
            // DataLocation mappings below without a null check; its ArtifactID is zero until it is
            // filled.
            this.ParentSearchContainer = new SearchContainerRef();
        }

        /// <summary>
        /// The Parent Search Container Object
        /// </summary>
        [DataLocation("ExtendedSearchContainer", "ParentArtifactID", "ParentSearchContainer", FieldType.WholeNumber, 26, "ArtifactID", "", "", "ParentSearchContainer")]
        [DataLocation("ExtendedSearchContainer", "ParentName", "ParentSearchContainerName", FieldType.FixedLengthText, 26, "Name", "", "", "ParentSearchContainer")]
        public SearchContainerRef ParentSearchContainer { get; set; }

        /// <summary>
        /// Reference to the created by user.
        /// </summary>
        [DataLocation("ExtendedSearchContainer", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, 26, "ArtifactID", "", "", "SystemCreatedBy")]
        [DataLocation("ExtendedSearchContainer", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, 26, "Name", "", "", "SystemCreatedBy")]
        public UserRef SystemCreatedBy { get; set; }

        /// <summary>
        /// Date Search Container was created.
        /// </summary>
        [DataLocation("ExtendedSearchContainer", "CreatedOn", "SystemCreatedOn", FieldType.Date, 26, "", "", "", "SystemCreatedOn")]
        public DateTime SystemCreatedOn { get; set; }

        /// <summary>
        /// Last user that modified the Search Container.
        /// </summary>
        [DataLocation("ExtendedSearchContainer", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, 26, "ArtifactID", "", "", "SystemLastModifiedBy")]
        [DataLocation("ExtendedSearchContainer", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, 26, "Name", "", "", "SystemLastModifiedBy")]
        public UserRef SystemLastModifiedBy { get; set; }

        /// <summary>
        /// Date Search Container was last modified.  
        /// Set whenever UpdateExecuteCriteria is hit or the move methods alter the DTO/View.
        /// </summary>
        [DataLocation("ExtendedSearchContainer", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, 26, "", "", "", "SystemLastModifiedOn")]
        public DateTime SystemLastModifiedOn { get; set; }
    }
}
