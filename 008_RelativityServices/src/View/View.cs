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
        [DataLocation("ExtendedView", "ArtifactTypeID", "ArtifactTypeID", FieldType.WholeNumber, (int)ArtifactType.View, "", "", "", "ArtifactTypeID")]
        public int ArtifactTypeID { get; set; }

        /// <summary>
        /// Gets or sets the object type
        /// </summary>
        public ObjectTypeRef ObjectType { get; set; }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        [DataLocation("ExtendedView", "ObjectOwner", "ObjectOwner", FieldType.FixedLengthText, (int)ArtifactType.View, "Name", "", "", "Owner")]
        [DataLocation("ExtendedView", "ObjectOwnerID", "ObjectOwnerID", FieldType.WholeNumber, (int)ArtifactType.View, "ArtifactID", "", "", "Owner")]
        public UserRef Owner { get; set; }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        [DataLocation("ExtendedView", "Order", "Order", FieldType.WholeNumber, (int)ArtifactType.View, "", "", "", "Order")]
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [available in dropdown].
        /// </summary>
        [DataLocation("ExtendedView", "AvailableInObjectTab", "AvailableInObjectTab", FieldType.YesNo, (int)ArtifactType.View, "", "", "", "VisibleInDropdown")]
        public bool VisibleInDropdown { get; set; }

        /// <summary>
        /// Gets or sets group identifier
        /// </summary>
        [DataLocation("ExtendedView", "GroupDefinitionFieldArtifactID", "GroupDefinitionArtifactFriendly", FieldType.WholeNumber, (int)ArtifactType.View, "", "", "", "GroupDefinitionFieldArtifactID")]
        public Nullable<Int32> GroupDefinitionFieldArtifactID { get; set; }

        /// <summary>
        /// Gets or sets the query hint(s).
        /// </summary>
        [DataLocation("ExtendedView", "QueryHint", "QueryHint", FieldType.LongText, (int)ArtifactType.View, "", "", "", "QueryHint")]
        public string QueryHint { get; set; }

        /// <summary>
        /// Gets or sets the list of Relativity applications
        /// </summary>
        [DataLocation("ExtendedView", "RelativityApplications", "RelativityApplications", FieldType.MultipleObject, (int)ArtifactType.View, "ArtifactID", "ViewArtifactID", "ApplicationArtifactID", "RelativityApplications", RelationalTableName = "ApplicationView", CustomSQLIdentifier = "GenerateSQLForRelativityApplicationsField", IsContextNeededForCustomSQLIdentifier = true, CustomSQLTranslatorIdentifier = "TranslateRelativityApplicationsField", IsIgnoredForMasterDatabase = true)]
        public List<RelativityApplicationRef> RelativityApplications { get; set; }

        /// <summary>
        /// Gets or sets criteria collection
        /// </summary>
        [DataLocation("ExtendedView", "SearchCriteria", "SearchCriteria", FieldType.MultipleObject, (int)ArtifactType.View, "", "", "", "SearchCriteria", CustomSQLIdentifier = "GenerateSQLForSearchCriteriaField", IsContextNeededForCustomSQLIdentifier = true, CustomSQLTranslatorIdentifier = "TranslateSearchCriteriaField", IsContextNeededForCustomTranslatorIdentifier = true)]
        public CriteriaCollection SearchCriteria { get; set; }

        /// <summary>
        /// Gets or sets the fields collection
        /// </summary>
        [DataLocation("ExtendedView", "Fields", "Fields", FieldType.MultipleObject, (int)ArtifactType.View, "", "", "", "Fields", CustomSQLIdentifier = "GenerateSQLForFieldsField", IsContextNeededForCustomSQLIdentifier = true, CustomSQLTranslatorIdentifier = "TranslateFieldsField")]
        public List<FieldRef> Fields { get; set; }

        /// <summary>
        /// Gets or sets the sorts collection
        /// </summary>
        [DataLocation("ExtendedView", "Sorts", "Sorts", FieldType.MultipleObject, (int)ArtifactType.View, "", "", "", "Sorts", CustomSQLIdentifier = "GenerateSQLForSortsField", IsContextNeededForCustomSQLIdentifier = true, CustomSQLTranslatorIdentifier = "TranslateSortsField")]
        public List<Sort> Sorts { get; set; }

        /// <summary>
        /// Gets or sets the name of the entity that created the item.
        /// </summary>
        [DataLocation("ExtendedView", "CreatedBy", "CreatedBy", FieldType.WholeNumber, (int)ArtifactType.View, "ArtifactID", "", "", "SystemCreatedBy")]
        [DataLocation("ExtendedView", "CreatedByFullName", "CreatedByFullName", FieldType.FixedLengthText, (int)ArtifactType.View, "Name", "", "", "SystemCreatedBy")]
        public UserRef SystemCreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the date of entry on which created.
        /// </summary>
        [DataLocation("ExtendedView", "CreatedOn", "CreatedOn", FieldType.Date, (int)ArtifactType.View, "", "", "", "SystemCreatedOn")]
        public Nullable<DateTime> SystemCreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the name of the entity that last modified the item.
        /// </summary>
        [DataLocation("ExtendedView", "LastModifiedBy", "LastModifiedBy", FieldType.WholeNumber, (int)ArtifactType.View, "ArtifactID", "", "", "SystemLastModifiedBy")]
        [DataLocation("ExtendedView", "ModifiedByFullName", "ModifiedByFullName", FieldType.FixedLengthText, (int)ArtifactType.View, "Name", "", "", "SystemLastModifiedBy")]
        public UserRef SystemLastModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets the date of entry on which last modified.
        /// </summary>
        [DataLocation("ExtendedView", "LastModifiedOn", "LastModifiedOn", FieldType.Date, (int)ArtifactType.View, "", "", "", "SystemLastModifiedOn")]
        public Nullable<DateTime> SystemLastModifiedOn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this view is visible
        /// </summary>
        [DataLocation("ExtendedView", "IsVisible", "IsVisible", FieldType.YesNo, (int)ArtifactType.View, "", "", "", "IsVisible")]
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
        [DataLocation("ExtendedView", "DashboardArtifactID", "DashboardArtifactID", FieldType.WholeNumber, (int)ArtifactType.View, "ArtifactID", "", "", "Dashboard")]
        [DataLocation("ExtendedView", "DashboardName", "DashboardName", FieldType.FixedLengthText, (int)ArtifactType.View, "Name", "", "", "Dashboard")]
        [DataLocation("ArtifactGuid", "ArtifactGuid", "DashboardGuids", (int)ArtifactType.View, "Guids", "ArtifactID", "ExtendedView", "DashboardArtifactID", "", "", "Dashboard")]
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
