/*
 * Describes a resource server with no type-specific fields: ResourceServerRef plus a status choice
 * and audit fields. No constructor is declared, so only the base constructor runs and ServerType
 * is created. Status and both UserRef properties start null.
 */
using System;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	[PDVMagic]
	public class ResourceServer : ResourceServerRef
	{
		/// <summary>
		/// Nothing creates Status in this class, so reading Status.Name on a new instance throws a
		/// NullReferenceException until Status is assigned.
		/// </summary>
		[DataLocation("ResourceServer", "Status", "Status", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "Status")]
		[DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "Status")]
		[DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", (int)ArtifactType.ResourceServer, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
		public ChoiceRef Status { get; set; }

		/// <summary>
		/// The creator's ArtifactID and Name come from the CreatedBy and CreatedByName columns,
		/// both grouped under the key SystemCreatedBy.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemCreatedBy")]
		[DataLocation("ExtendedResourceServer", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemCreatedBy")]
		public UserRef SystemCreatedBy { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemLastModifiedBy")]
		[DataLocation("ExtendedResourceServer", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemLastModifiedBy")]
		public UserRef SystemLastModifiedBy { get; set; }

		/// <summary>
		/// The dates default to DateTime.MinValue when no value is loaded.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "CreatedOn", "SystemCreatedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemCreatedOn")]
		public DateTime SystemCreatedOn { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemLastModifiedOn")]
		public DateTime SystemLastModifiedOn { get; set; }
	}
}
