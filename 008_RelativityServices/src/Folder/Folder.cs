/*
 * Describes a folder by extending FolderRef's ID and name with its parent, creator, modifier,
 * timestamps, permission flags and child folders. Properties that carry DataLocation attributes
 * describe where each value is found. Children, Selected and HasChildren have no such attribute
 * and are set directly by whoever builds the object.
 */
using System;
using System.Collections.Generic;
using Relativity.Kepler.Services;
using Relativity.Services.User;

namespace Relativity.Services.Folder
{
    [PDVMagic]
    public class Folder : FolderRef
    {
        [DataLocation("ExtendedFolder", "ParentArtifactID", "ParentArtifactID", FieldType.WholeNumber, (int)ArtifactType.Folder, "ArtifactID")]
        public FolderRef ParentFolder { get; set; }

        [DataLocation("ExtendedFolder", "AccessControlListIsInherited", "AccessControlListIsInherited", FieldType.YesNo, (int)ArtifactType.Folder)]
        public bool AccessControlListIsInherited { get; set; }

        /// <summary>
        /// A UserRef property carries two DataLocation entries: one whose last argument is
        /// "ArtifactID" and one whose last argument is "Name".
        /// </summary>
        [DataLocation("ExtendedFolder", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, (int)ArtifactType.Folder, "ArtifactID")]
        [DataLocation("ExtendedFolder", "SystemCreatedBy", "SystemCreatedByName", FieldType.FixedLengthText, (int)ArtifactType.Folder, "Name")]
        public UserRef SystemCreatedBy { get; set; }

        [DataLocation("ExtendedFolder", "SystemCreatedOn", "SystemCreatedOn", FieldType.Date, (int)ArtifactType.Folder)]
        public DateTime SystemCreatedOn { get; set; }

        [DataLocation("ExtendedFolder", "LastModifiedBy", "LastModifiedBy", FieldType.WholeNumber, (int)ArtifactType.Folder, "ArtifactID")]
        [DataLocation("ExtendedFolder", "SystemLastModifiedBy", "SystemLastModifiedByName", FieldType.FixedLengthText, (int)ArtifactType.Folder, "Name")]
        public UserRef SystemLastModifiedBy { get; set; }

        [DataLocation("ExtendedFolder", "SystemLastModifiedOn", "SystemLastModifiedOn", FieldType.Date, (int)ArtifactType.Folder)]
        public DateTime SystemLastModifiedOn { get; set; }

        [DataLocation("ExtendedFolder", "AccessControlListID", "Permissions", FieldType.WholeNumber, (int)ArtifactType.Folder)]
        public Permission Permissions { get; set; }

        /// <summary>
        /// The constructor does not create Children, so it stays null until set. HasChildren is a
        /// separate flag and is not derived from this list.
        /// </summary>
        public List<Folder> Children { get; set; }

        public bool Selected { get; set; }

		public bool HasChildren { get; set; }

        /// <summary>
        /// ParentFolder and Permissions start as empty objects, so they are not null after
        /// construction, and the parent's ArtifactID starts at 0. The two user references are not
        /// created and start null.
        /// </summary>
        public Folder()
        {
            ParentFolder = new FolderRef();
            Permissions = new Permission();
        }
    }
}
