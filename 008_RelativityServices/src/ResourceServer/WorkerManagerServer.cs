/*
 * Describes a worker manager server as ResourceServerRef plus a status choice, a URL, a default
 * flag, a version, a set of per-job priorities and audit fields. Each is mapped by DataLocation
 * attributes to ResourceServer or ExtendedResourceServer columns. The base constructor creates
 * ServerType and this constructor creates Status, so both are non-null on a new instance. The
 * UserRef properties start null, the integers start at 0 and the dates at DateTime.MinValue.
 */
using System;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	[PDVMagic]
	public class WorkerManagerServer : ResourceServerRef
	{
		/// <summary>
		/// Status is created here, so its ID and name can be assigned on a fresh instance without a
		/// null check.
		/// </summary>
		public WorkerManagerServer()
		{
			this.Status = new ChoiceRef();
		}

		/// <summary>
		/// Status reads its ID under the alias Status, plus a name and GUIDs, all grouped under the
		/// key Status.
		/// </summary>
		[DataLocation("ResourceServer", "Status", "Status", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "Status")]
		[DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "Status")]
		[DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", (int)ArtifactType.ResourceServer, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
		public ChoiceRef Status { get; set; }

		[DataLocation("ExtendedResourceServer", "URL", "URL", FieldType.LongText, (int)ArtifactType.ResourceServer, "", "", "", "URL")]
		public string URL { get; set; }

		/// <summary>
		/// IsDefault reads a YesNo column into a bool, which is false until set.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "IsDefault", "IsDefault", FieldType.YesNo, (int)ArtifactType.ResourceServer, "", "", "", "IsDefault")]
		public bool IsDefault { get; set; }

		[DataLocation("ExtendedResourceServer", "Version", "Version", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "", "", "", "Version")]
		public string Version { get; set; }

		/// <summary>
		/// Each priority is a WholeNumber column read into an int that is 0 until set.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "InventoryPriority", "InventoryPriority", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "InventoryPriority")]
		public int InventoryPriority { get; set; }

		[DataLocation("ExtendedResourceServer", "DiscoveryPriority", "DiscoveryPriority", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "DiscoveryPriority")]
		public int DiscoveryPriority { get; set; }

		[DataLocation("ExtendedResourceServer", "PublishPriority", "PublishPriority", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "PublishPriority")]
		public int PublishPriority { get; set; }

		/// <summary>
		/// MassImagingPriority reads the column named ImagingPriority, so the property name and the
		/// column name differ.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "ImagingPriority", "MassImagingPriority", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "MassImagingPriority")]
		public int MassImagingPriority { get; set; }

		[DataLocation("ExtendedResourceServer", "ImageOnTheFlyPriority", "ImageOnTheFlyPriority", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "ImageOnTheFlyPriority")]
		public int ImageOnTheFlyPriority { get; set; }

		/// <summary>
		/// The two save-as-PDF priorities come from the ResourceServer source, while the other
		/// priorities come from ExtendedResourceServer. SingleSaveAsPDFPriority reads the column
		/// named SaveAsPDFPriority.
		/// </summary>
		[DataLocation("ResourceServer", "SaveAsPDFPriority", "SingleSaveAsPDFPriority", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "SingleSaveAsPDFPriority")]
		public int SingleSaveAsPDFPriority { get; set; }

		[DataLocation("ResourceServer", "MassSaveAsPDFPriority", "MassSaveAsPDFPriority", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "MassSaveAsPDFPriority")]
		public int MassSaveAsPDFPriority { get; set; }

		/// <summary>
		/// The creator's ID and name come from the CreatedBy and CreatedByName columns, and the
		/// reference is null until assigned.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemCreatedBy")]
		[DataLocation("ExtendedResourceServer", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemCreatedBy")]
		public UserRef SystemCreatedBy { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemLastModifiedBy")]
		[DataLocation("ExtendedResourceServer", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemLastModifiedBy")]
		public UserRef SystemLastModifiedBy { get; set; }

		/// <summary>
		/// Both dates are DateTime.MinValue until loaded or set.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "CreatedOn", "SystemCreatedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemCreatedOn")]
		public DateTime SystemCreatedOn { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemLastModifiedOn")]
		public DateTime SystemLastModifiedOn { get; set; }
	}
}
