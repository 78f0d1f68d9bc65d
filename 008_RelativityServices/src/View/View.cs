namespace Relativity.Services.View
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    using Relativity.Kepler.Services;
    using Relativity.Services.DashboardObject;
    using Relativity.Services.Field;
    using Relativity.Services.RelativityApplication;
    using Relativity.Services.Search;
    using Relativity.Services.User;

    /// <summary>
    /// Defines a view. 
    /// </summary>
    [DebuggerDisplay("{ArtifactID} {Name}")]
    [PDVMagic]
    public class View : ViewRef, IViewFieldAssociable, ISortAssociable, IRelativityApplicationAssociable, ISearchCriteriaAssociable
    {
        /// <summary>
        /// Gets or sets the artifact type id, only one can be set
        /// </summary>
        [DataLocation("ExtendedView", "ArtifactTypeID", "ArtifactTypeID", FieldType.WholeNumber, 4, "", "", "", "ArtifactTypeID")]
        public int ArtifactTypeID { get; set; }

        /// <summary>
        /// Gets or sets the object type
        /// </summary>
        public ObjectTypeRef ObjectType { get; set; }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        [DataLocation("ExtendedView", "ObjectOwner", "ObjectOwner", FieldType.FixedLengthText, 4, "Name", "", "", "Owner")]
        [DataLocation("ExtendedView", "ObjectOwnerID", "ObjectOwnerID", FieldType.WholeNumber, 4, "ArtifactID", "", "", "Owner")]
        public UserRef Owner { get; set; }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        [DataLocation("ExtendedView", "Order", "Order", FieldType.WholeNumber, 4, "", "", "", "Order")]
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [available in dropdown].
        /// </summary>
        [DataLocation("ExtendedView", "AvailableInObjectTab", "AvailableInObjectTab", FieldType.YesNo, 4, "", "", "", "VisibleInDropdown")]
        public bool VisibleInDropdown { get; set; }

        /// <summary>
        /// Gets or sets group identifier
        /// </summary>
        [DataLocation("ExtendedView", "GroupDefinitionFieldArtifactID", "GroupDefinitionArtifactFriendly", FieldType.WholeNumber, 4, "", "", "", "GroupDefinitionFieldArtifactID")]
        public Nullable<Int32> GroupDefinitionFieldArtifactID { get; set; }

        /// <summary>
        /// Gets or sets the query hint(s).
        /// </summary>
        [DataLocation("ExtendedView", "QueryHint", "QueryHint", FieldType.LongText, 4, "", "", "", "QueryHint")]
        public string QueryHint { get; set; }

        /// <summary>
        /// Gets or sets the list of Relativity applications
        /// </summary>
        [DataLocation("ExtendedView", "RelativityApplications", "RelativityApplications", FieldType.MultipleObject, 4, "ArtifactID", "ViewArtifactID", "ApplicationArtifactID", "RelativityApplications", RelationalTableName = "ApplicationView", CustomSQLIdentifier = "GenerateSQLForRelativityApplicationsField", IsContextNeededForCustomSQLIdentifier = true, CustomSQLTranslatorIdentifier = "TranslateRelativityApplicationsField", IsIgnoredForMasterDatabase = true)]
        public List<RelativityApplicationRef> RelativityApplications { get; set; }

        /// <summary>
        /// Gets or sets criteria collection
        /// </summary>
        [DataLocation("ExtendedView", "SearchCriteria", "SearchCriteria", FieldType.MultipleObject, 4, "", "", "", "SearchCriteria", CustomSQLIdentifier = "GenerateSQLForSearchCriteriaField", IsContextNeededForCustomSQLIdentifier = true, CustomSQLTranslatorIdentifier = "TranslateSearchCriteriaField", IsContextNeededForCustomTranslatorIdentifier = true)]
        public CriteriaCollection SearchCriteria { get; set; }

        /// <summary>
        /// Gets or sets the fields collection
        /// </summary>
        [DataLocation("ExtendedView", "Fields", "Fields", FieldType.MultipleObject, 4, "", "", "", "Fields", CustomSQLIdentifier = "GenerateSQLForFieldsField", IsContextNeededForCustomSQLIdentifier = true, CustomSQLTranslatorIdentifier = "TranslateFieldsField")]
        public List<FieldRef> Fields { get; set; }

        /// <summary>
        /// Gets or sets the sorts collection
        /// </summary>
        [DataLocation("ExtendedView", "Sorts", "Sorts", FieldType.MultipleObject, 4, "", "", "", "Sorts", CustomSQLIdentifier = "GenerateSQLForSortsField", IsContextNeededForCustomSQLIdentifier = true, CustomSQLTranslatorIdentifier = "TranslateSortsField")]
        public List<Sort> Sorts { get; set; }

        /// <summary>
        /// Gets or sets the name of the entity that created the item.
        /// </summary>
        [DataLocation("ExtendedView", "CreatedBy", "CreatedBy", FieldType.WholeNumber, 4, "ArtifactID", "", "", "SystemCreatedBy")]
        [DataLocation("ExtendedView", "CreatedByFullName", "CreatedByFullName", FieldType.FixedLengthText, 4, "Name", "", "", "SystemCreatedBy")]
        public UserRef SystemCreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the date of entry on which created.
        /// </summary>
        [DataLocation("ExtendedView", "CreatedOn", "CreatedOn", FieldType.Date, 4, "", "", "", "SystemCreatedOn")]
        public Nullable<DateTime> SystemCreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the name of the entity that last modified the item.
        /// </summary>
        [DataLocation("ExtendedView", "LastModifiedBy", "LastModifiedBy", FieldType.WholeNumber, 4, "ArtifactID", "", "", "SystemLastModifiedBy")]
        [DataLocation("ExtendedView", "ModifiedByFullName", "ModifiedByFullName", FieldType.FixedLengthText, 4, "Name", "", "", "SystemLastModifiedBy")]
        public UserRef SystemLastModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets the date of entry on which last modified.
        /// </summary>
        [DataLocation("ExtendedView", "LastModifiedOn", "LastModifiedOn", FieldType.Date, 4, "", "", "", "SystemLastModifiedOn")]
        public Nullable<DateTime> SystemLastModifiedOn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this view is visible
        /// </summary>
        [DataLocation("ExtendedView", "IsVisible", "IsVisible", FieldType.YesNo, 4, "", "", "", "IsVisible")]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this view is an system view       
        /// </summary>
        public bool IsSystemView { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this view is relational field view
        /// </summary>
        public bool IsRelationalFieldView { get; set; }

        /// <summary>
        /// Gets or sets the dashboard
        /// </summary>
        [DataLocation("ExtendedView", "DashboardArtifactID", "DashboardArtifactID", FieldType.WholeNumber, 4, "ArtifactID", "", "", "Dashboard")]
        [DataLocation("ExtendedView", "DashboardName", "DashboardName", FieldType.FixedLengthText, 4, "Name", "", "", "Dashboard")]
        [DataLocation("ArtifactGuid", "ArtifactGuid", "DashboardGuids", 4, "Guids", "ArtifactID", "ExtendedView", "DashboardArtifactID", "", "", "Dashboard")]
        public DashboardRef Dashboard { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="View"/> class.
        /// </summary>
        public View()
        {
            // Collections and Owner are created up front so a new View never has null members
            // here. ObjectType, Dashboard and the audit references still start as null.
            this.Fields = new List<FieldRef>();
            this.Sorts = new List<Sort>();
            this.SearchCriteria = new CriteriaCollection();
            // Owner is an empty UserRef with ArtifactID 0, not null. Code that reads the owner
            // must check the ID, not null.
            this.Owner = new UserRef();
            this.RelativityApplications = new List<RelativityApplicationRef>();
        }
    }
}
