/*
 * Describes an analytics resource server as ResourceServerRef plus a status choice, a URL, REST
 * API settings, connector limits, a list of analytic operations and audit fields. Each mapped
 * property has DataLocation attributes that tie it to a column of the ResourceServer or
 * ExtendedResourceServer source, tagged with the ResourceServer artifact type. The base
 * constructor runs first and creates ServerType, then this constructor creates Status. The UserRef
 * properties and AnalyticOperations start null.
 */
using System;
using System.Collections.Generic;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	[PDVMagic]
	public class AnalyticsResourceServer : ResourceServerRef
	{
		/// <summary>
		/// Status is created empty here, so callers can set its members at once without a null
		/// check.
		/// </summary>
		public AnalyticsResourceServer()
		{
			this.Status = new ChoiceRef();
		}

		/// <summary>
		/// Status is filled from three entries, all keyed Status: a WholeNumber read under the
		/// alias StatusID and tagged ArtifactID, a FixedLengthText tagged Name, and an ArtifactGuid
		/// entry tagged Guids.
		/// </summary>
		[DataLocation("ResourceServer", "Status", "StatusID", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "Status")]
		[DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "Status")]
		[DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", (int)ArtifactType.ResourceServer, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
		public ChoiceRef Status { get; set; }

		[DataLocation("ExtendedResourceServer", "URL", "URL", FieldType.LongText, (int)ArtifactType.ResourceServer, "", "", "", "URL")]
		public string URL { get; set; }

		/// <summary>
		/// The port is read from the CaatRestPort column and is 0 until set.
		/// </summary>
		[DataLocation("ResourceServer", "CaatRestPort", "RESTAPIPort", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "RESTAPIPort")]
		public Int32 RESTAPIPort { get; set; }

		[DataLocation("ResourceServer", "CaatRestUsername", "RESTAPIUsername", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "", "", "", "RESTAPIUsername")]
		public string RESTAPIUsername { get; set; }

		/// <summary>
		/// The password is read from the CaatRestPassword column as FixedLengthText, the same way
		/// as the username above it.
		/// </summary>
		[DataLocation("ResourceServer", "CaatRestPassword", "RESTAPIPassword", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "", "", "", "RESTAPIPassword")]
		public string RESTAPIPassword { get; set; }

		[DataLocation("ExtendedResourceServer", "Version", "Version", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "", "", "", "Version")]
		public string Version { get; set; }

		/// <summary>
		/// MaximumConnectors reads the column named MaximumConnectorsPerIndex under a shorter
		/// property name, apart from MaximumTotalConnectors below.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "MaximumConnectorsPerIndex", "MaximumConnectors", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "MaximumConnectors")]
		public Int32 MaximumConnectors { get; set; }

		[DataLocation("ExtendedResourceServer", "MaximumTotalConnectors", "MaximumTotalConnectors", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "MaximumTotalConnectors")]
		public Int32 MaximumTotalConnectors { get; set; }

		/// <summary>
		/// Unlike the other properties, this list has no DataLocation attribute and no constructor
		/// sets it, so it is null until a caller assigns it.
		/// </summary>
		public List<ChoiceRef> AnalyticOperations { get; set; }

		[DataLocation("ExtendedResourceServer", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemCreatedBy")]
		[DataLocation("ExtendedResourceServer", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemCreatedBy")]
		public UserRef SystemCreatedBy { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemLastModifiedBy")]
		[DataLocation("ExtendedResourceServer", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemLastModifiedBy")]
		public UserRef SystemLastModifiedBy { get; set; }

		/// <summary>
		/// Both audit dates are DateTime.MinValue until they are loaded or set.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "CreatedOn", "SystemCreatedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemCreatedOn")]
		public DateTime SystemCreatedOn { get; set; }

		[DataLocation("ExtendedResourceServer", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemLastModifiedOn")]
		public DateTime SystemLastModifiedOn { get; set; }

	}
}
