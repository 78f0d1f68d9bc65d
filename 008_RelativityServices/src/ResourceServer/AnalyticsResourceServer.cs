using System;
using System.Collections.Generic;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	/// <summary>
	/// Analytics server record; the base constructor fills ServerType and this one fills Status, so
	/// both can be set by field without a null check.
	/// </summary>
	[PDVMagic]
	public class AnalyticsResourceServer : ResourceServerRef
	{
		public AnalyticsResourceServer()
		{
			this.Status = new ChoiceRef();
		}

		/// <summary>
		/// Status is read from three places: the ID from ResourceServer, the name from
		/// ExtendedResourceServer and the GUIDs from ArtifactGuid. The last argument, "Status",
		/// ties all three to this one property.
		/// </summary>
		[DataLocation("ResourceServer", "Status", "StatusID", FieldType.WholeNumber, 32, "ArtifactID", "", "", "Status")]
		[DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, 32, "Name", "", "", "Status")]
		[DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", 32, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
		public ChoiceRef Status { get; set; }

		/// <summary>
		/// Unlike Status, the URL is read from ExtendedResourceServer. Other server kinds store
		/// their path in this same URL column.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "URL", "URL", FieldType.LongText, 32, "", "", "", "URL")]
		public string URL { get; set; }

		/// <summary>
		/// The RESTAPIPort property is read from the CaatRestPort column. The column name and the
		/// property name differ, so keep both in step when renaming.
		/// </summary>
		[DataLocation("ResourceServer", "CaatRestPort", "RESTAPIPort", FieldType.WholeNumber, 32, "", "", "", "RESTAPIPort")]
		public Int32 RESTAPIPort { get; set; }

		[DataLocation("ResourceServer", "CaatRestUsername", "RESTAPIUsername", FieldType.FixedLengthText, 32, "", "", "", "RESTAPIUsername")]
		public string RESTAPIUsername { get; set; }

		/// <summary>
		/// The password is read as plain fixed-length text, like the user name.
		/// </summary>
		[DataLocation("ResourceServer", "CaatRestPassword", "RESTAPIPassword", FieldType.FixedLengthText, 32, "", "", "", "RESTAPIPassword")]
		public string RESTAPIPassword { get; set; }

		[DataLocation("ExtendedResourceServer", "Version", "Version", FieldType.FixedLengthText, 32, "", "", "", "Version")]
		public string Version { get; set; }

		/// <summary>
		/// The MaximumConnectors property is read from the MaximumConnectorsPerIndex column.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "MaximumConnectorsPerIndex", "MaximumConnectors", FieldType.WholeNumber, 32, "", "", "", "MaximumConnectors")]
		public Int32 MaximumConnectors { get; set; }

		[DataLocation("ExtendedResourceServer", "MaximumTotalConnectors", "MaximumTotalConnectors", FieldType.WholeNumber, 32, "", "", "", "MaximumTotalConnectors")]
		public Int32 MaximumTotalConnectors { get; set; }

		/// <summary>
		/// This property has no DataLocation, so it is not read from a column. The constructor does
		/// not set it, so it stays null until it is assigned.
		/// </summary>
		public List<ChoiceRef> AnalyticOperations { get; set; }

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
