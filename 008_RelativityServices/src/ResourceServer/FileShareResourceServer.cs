/*
 * Describes a file share resource server as ResourceServerRef plus a status choice, a UNC path and
 * audit fields, each mapped to ResourceServer or ExtendedResourceServer columns by DataLocation
 * attributes. The base constructor creates ServerType and this constructor creates Status. The two
 * UserRef properties start null.
 */
using System;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	[PDVMagic]
	public class FileShareResourceServer : ResourceServerRef
	{
		/// <summary>
		/// Status is created up front, so its members can be assigned on a fresh instance without a
		/// null check.
		/// </summary>
		public FileShareResourceServer()
		{
			this.Status = new ChoiceRef();
		}

		/// <summary>
		/// Status gathers an ID, a name and GUIDs from three entries keyed Status, reading the ID
		/// under the alias Status.
		/// </summary>
		[DataLocation("ResourceServer", "Status", "Status", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "Status")]
		[DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "Status")]
		[DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", (int)ArtifactType.ResourceServer, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
		public ChoiceRef Status { get; set; }

		/// <summary>
		/// The path is stored in the URL column and exposed under the alias UNCPath.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "URL", "UNCPath", FieldType.LongText, (int)ArtifactType.ResourceServer, "", "", "", "UNCPath")]
		public string UNCPath { get; set; }

		/// <summary>
		/// Both user references read an ID column and a name column grouped under one key; they
		/// stay null until set.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemCreatedBy")]
		[DataLocation("ExtendedResourceServer", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemCreatedBy")]
		public UserRef SystemCreatedBy { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemLastModifiedBy")]
		[DataLocation("ExtendedResourceServer", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemLastModifiedBy")]
		public UserRef SystemLastModifiedBy { get; set; }

		/// <summary>
		/// Unset dates hold DateTime.MinValue.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "CreatedOn", "SystemCreatedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemCreatedOn")]
		public DateTime SystemCreatedOn { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemLastModifiedOn")]
		public DateTime SystemLastModifiedOn { get; set; }
	}
}
