using System;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	/// <summary>
	/// There is no constructor, so Status and the audit users are null until they are set.
	/// </summary>
	public class SQLServer : ResourceServerRef
	{
		[DataLocation("ResourceServer", "Status", "StatusID", FieldType.WholeNumber, 32, "ArtifactID", "", "", "Status")]
		[DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, 32, "Name", "", "", "Status")]
		[DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", 32, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
		public ChoiceRef Status { get; set; }

		/// <summary>
		/// The URL column, exposed under the name URL, holds the BCP path. The final key is
		/// "BCPPath", which differs from the other columns and must match the property name.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "URL", "URL", FieldType.LongText, 32, "", "", "", "BCPPath")]
		public string BCPPath { get; set; }

		[DataLocation("ExtendedResourceServer", "Version", "Version", FieldType.FixedLengthText, 32, "", "", "", "Version")]
		public string Version { get; set; }

		/// <summary>
		/// WorkspaceUpgradeLimit is read from ResourceServer, unlike the other fields, which come
		/// from ExtendedResourceServer.
		/// </summary>
		[DataLocation("ResourceServer", "WorkspaceUpgradeLimit", "WorkspaceUpgradeLimit", FieldType.WholeNumber, 32, "", "", "", "WorkspaceUpgradeLimit")]
		public Int32 WorkspaceUpgradeLimit { get; set; }

		[DataLocation("ExtendedResourceServer", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, 32, "ArtifactID", "", "", "SystemCreatedBy")]
		[DataLocation("ExtendedResourceServer", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, 32, "Name", "", "", "SystemCreatedBy")]
		public UserRef SystemCreatedBy { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, 32, "ArtifactID", "", "", "SystemLastModifiedBy")]
		[DataLocation("ExtendedResourceServer", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, 32, "Name", "", "", "SystemLastModifiedBy")]
		public UserRef SystemLastModifiedBy { get; set; }

		[DataLocation("ExtendedResourceServer", "CreatedOn", "SystemCreatedOn", FieldType.Date, 32, "", "", "", "SystemCreatedOn")]
		public DateTime SystemCreatedOn { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, 32, "", "", "", "SystemLastModifiedOn")]
		public DateTime SystemLastModifiedOn { get; set; }
	}
}
