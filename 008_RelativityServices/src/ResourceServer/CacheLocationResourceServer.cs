/*
 * Describes a cache location resource server as ResourceServerRef plus a status choice, a UNC path
 * and audit fields. Each is mapped by DataLocation attributes to ResourceServer or
 * ExtendedResourceServer columns. ServerType comes from the base constructor and Status from this
 * one. Both UserRef properties start null.
 */
using System;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	[PDVMagic]
	public class CacheLocationResourceServer : ResourceServerRef
	{
		/// <summary>
		/// Creating Status here means it is not null right after construction, even before any data
		/// is loaded into it.
		/// </summary>
		public CacheLocationResourceServer()
		{
			this.Status = new ChoiceRef();
		}

		[DataLocation("ResourceServer", "Status", "Status", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "Status")]
		[DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "Status")]
		[DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", (int)ArtifactType.ResourceServer, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
		public ChoiceRef Status { get; set; }

		/// <summary>
		/// UNCPath reads the column named URL under the alias UNCPath, the same column that the URL
		/// properties of other server types in this namespace read.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "URL", "UNCPath", FieldType.LongText, (int)ArtifactType.ResourceServer, "", "", "", "UNCPath")]
		public string UNCPath { get; set; }

		/// <summary>
		/// Each user reference takes its ArtifactID and Name from two separate columns, such as
		/// CreatedBy and CreatedByName, grouped under one key.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemCreatedBy")]
		[DataLocation("ExtendedResourceServer", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemCreatedBy")]
		public UserRef SystemCreatedBy { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemLastModifiedBy")]
		[DataLocation("ExtendedResourceServer", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemLastModifiedBy")]
		public UserRef SystemLastModifiedBy { get; set; }

		/// <summary>
		/// The dates are DateTime.MinValue until they are loaded or set.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "CreatedOn", "SystemCreatedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemCreatedOn")]
		public DateTime SystemCreatedOn { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemLastModifiedOn")]
		public DateTime SystemLastModifiedOn { get; set; }
	}
}
