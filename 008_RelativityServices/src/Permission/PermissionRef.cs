using System.Diagnostics;
using Relativity.Kepler.Services;
using System;

namespace Relativity.Services.Permission
{
	[DebuggerDisplay("{Name} PermissionID:{PermissionID} ArtifactTypeID:{ArtifactType.ID} PermissionType:{PermissionType.ID}")]
	public class PermissionRef : IEquatable<PermissionRef>
	{
		/// <summary>
		/// Both start as objects, PermissionType as ID 0 named Unknown, so a new ref can be
		/// compared without setting them.
		/// </summary>
		public PermissionRef()
		{
			this.PermissionType = new PermissionType();
			this.ArtifactType = new ArtifactTypeIdentifier();
		}

        [DataLocation("ExtendedPermission", "Name", "Name", FieldType.FixedLengthText, -1)]
		public string Name { get; set; }

        [DataLocation("ExtendedPermission", "ArtifactTypeID", "ArtifactType", FieldType.WholeNumber, -1, "ID")]
        [DataLocation("ArtifactGuid", "ArtifactGuid", "ArtifactTypeGuids", -1, "Guids", "ArtifactID", "ExtendedPermission", "ObjectTypeArtifactID")]
        public ArtifactTypeIdentifier ArtifactType { get; set; }

        [DataLocation("ExtendedPermission", "PermissionID", "PermissionID", FieldType.WholeNumber, -1, ArtifactTypeTableName = "ExtendedPermission", KeyField = true)]
        public int PermissionID { get; set; }

        [DataLocation("ExtendedPermission", "Type", "PermissionType", FieldType.WholeNumber, -1, "ID")]
        [DataLocation("ExtendedPermission", "TypeName", "PermissionTypeName", FieldType.FixedLengthText, -1, "Name")]
        public PermissionType PermissionType { get; set; }

        /// <summary>
        /// PermissionID alone can make two refs equal, so refs left at the default 0 match each
        /// other whatever their names.
        /// </summary>
        public bool Equals(PermissionRef other)
		{
			if (other == null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}

			bool toReturn = false;

			/* if they have the same PermID - return true
             * if they have the same Object type & Name - return true
			 * if the PermissionType.ID is the same and Singular - return true 
             */
			if (PermissionID == other.PermissionID)
			{
				toReturn = true;
			}
			else if (this.ArtifactType.Equals(other.ArtifactType))
			{
				toReturn = InnerEquals(other);
			}

			return toReturn;
		}

		private bool InnerEquals(PermissionRef other)
		{
			bool toReturn = false;

			// Ordinal and case-sensitive; two null names count as equal.
			if (string.Equals(Name, other.Name))
			{
				toReturn = true;
			}
			else if (object.Equals(this.PermissionType, other.PermissionType) && PermissionType.IsSinglePermissionType())
			{
				toReturn = true;
			}
			return toReturn;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// Subclasses such as PermissionValue go through these same rules, so Selected never
			// affects equality.
			var other = obj as PermissionRef;
			return other != null && Equals(other);
		}

		public override int GetHashCode()
		{
			// Equals can match on PermissionID alone, or on ArtifactType with Name or a single
			// PermissionType, so no field is shared by every equal pair; a constant keeps equal
			// refs in the same bucket.
			return 0;
		}
	}
}
