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
        [DataLocation("ExtendedSearchContainer", "ParentArtifactID", "ParentSearchContainer", FieldType.WholeNumber, (int)ArtifactType.SearchContainer, "ArtifactID", "", "", "ParentSearchContainer")]
        [DataLocation("ExtendedSearchContainer", "ParentName", "ParentSearchContainerName", FieldType.FixedLengthText, (int)ArtifactType.SearchContainer, "Name", "", "", "ParentSearchContainer")]
        public SearchContainerRef ParentSearchContainer { get; set; }

        /// <summary>
        /// Reference to the created by user.
        /// </summary>
        [DataLocation("ExtendedSearchContainer", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, (int)ArtifactType.SearchContainer, "ArtifactID", "", "", "SystemCreatedBy")]
        [DataLocation("ExtendedSearchContainer", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, (int)ArtifactType.SearchContainer, "Name", "", "", "SystemCreatedBy")]
        public UserRef SystemCreatedBy { get; set; }

        /// <summary>
        /// Date Search Container was created.
        /// </summary>
        [DataLocation("ExtendedSearchContainer", "CreatedOn", "SystemCreatedOn", FieldType.Date, (int)ArtifactType.SearchContainer, "", "", "", "SystemCreatedOn")]
        public DateTime SystemCreatedOn { get; set; }

        /// <summary>
        /// Last user that modified the Search Container.
        /// </summary>
        [DataLocation("ExtendedSearchContainer", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, (int)ArtifactType.SearchContainer, "ArtifactID", "", "", "SystemLastModifiedBy")]
        [DataLocation("ExtendedSearchContainer", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, (int)ArtifactType.SearchContainer, "Name", "", "", "SystemLastModifiedBy")]
        public UserRef SystemLastModifiedBy { get; set; }

        /// <summary>
        /// Date Search Container was last modified.  
        /// Set whenever UpdateExecuteCriteria is hit or the move methods alter the DTO/View.
        /// </summary>
        [DataLocation("ExtendedSearchContainer", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, (int)ArtifactType.SearchContainer, "", "", "", "SystemLastModifiedOn")]
        public DateTime SystemLastModifiedOn { get; set; }
    }
}
