using System;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	/// <summary>
	/// Cache location record; the constructor fills Status so it is never null when first read.
	/// </summary>
	[PDVMagic]
	public class CacheLocationResourceServer : ResourceServerRef
	{
		public CacheLocationResourceServer()
		{
			this.Status = new ChoiceRef();
		}

		/// <summary>
		/// Here the ID column maps to the name "Status", while AnalyticsServer maps the same column
		/// to "StatusID". The final "Status" argument stays the same in both.
		/// </summary>
		[DataLocation("ResourceServer", "Status", "Status", FieldType.WholeNumber, 32, "ArtifactID", "", "", "Status")]
		[DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, 32, "Name", "", "", "Status")]
		[DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", 32, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
		public ChoiceRef Status { get; set; }

		/// <summary>
		/// The URL column is exposed under the name UNCPath, so this kind stores a share path where
		/// others store a web address.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "URL", "UNCPath", FieldType.LongText, 32, "", "", "", "UNCPath")]
		public string UNCPath { get; set; }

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
