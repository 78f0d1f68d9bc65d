/*
 * Describes a SQL resource server as ResourceServerRef plus a status choice, BCPPath, version,
 * workspace upgrade limit and audit fields. Each is mapped by DataLocation attributes to
 * ResourceServer or ExtendedResourceServer columns. No constructor is declared, so only ServerType
 * is created, and Status and the UserRef properties start null.
 */
using System;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	public class SQLServer : ResourceServerRef
	{
		/// <summary>
		/// Status is read as a WholeNumber under the alias StatusID, plus a Name and a set of
		/// Guids, all keyed Status. Nothing creates the object, so it is null on a new instance.
		/// </summary>
		[DataLocation("ResourceServer", "Status", "StatusID", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "Status")]
		[DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "Status")]
		[DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", (int)ArtifactType.ResourceServer, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
		public ChoiceRef Status { get; set; }

		/// <summary>
		/// BCPPath reads the URL column with alias URL, and only the last attribute value, BCPPath,
		/// sets it apart from the URL mappings of other server types.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "URL", "URL", FieldType.LongText, (int)ArtifactType.ResourceServer, "", "", "", "BCPPath")]
		public string BCPPath { get; set; }

		[DataLocation("ExtendedResourceServer", "Version", "Version", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "", "", "", "Version")]
		public string Version { get; set; }

		/// <summary>
		/// WorkspaceUpgradeLimit comes from the ResourceServer source, not ExtendedResourceServer,
		/// and is 0 until set.
		/// </summary>
		[DataLocation("ResourceServer", "WorkspaceUpgradeLimit", "WorkspaceUpgradeLimit", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "WorkspaceUpgradeLimit")]
		public Int32 WorkspaceUpgradeLimit { get; set; }

		[DataLocation("ExtendedResourceServer", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemCreatedBy")]
		[DataLocation("ExtendedResourceServer", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemCreatedBy")]
		public UserRef SystemCreatedBy { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemLastModifiedBy")]
		[DataLocation("ExtendedResourceServer", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemLastModifiedBy")]
		public UserRef SystemLastModifiedBy { get; set; }

		/// <summary>
		/// The dates are DateTime.MinValue until loaded or set.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "CreatedOn", "SystemCreatedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemCreatedOn")]
		public DateTime SystemCreatedOn { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemLastModifiedOn")]
		public DateTime SystemLastModifiedOn { get; set; }
	}
}
