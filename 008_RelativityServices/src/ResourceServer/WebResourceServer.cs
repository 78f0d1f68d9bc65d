using System;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	/// <summary>
	/// There is no constructor here, so Status starts as null.
	/// </summary>
	public class WebResourceServer: ResourceServerRef
	{
		[DataLocation("ResourceServer", "Status", "StatusID", FieldType.WholeNumber, 32, "ArtifactID", "", "", "Status")]
		[DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, 32, "Name", "", "", "Status")]
		[DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", 32, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
		public ChoiceRef Status { get; set; }

		/// <summary>
		/// The EnableLoadBalancing property is read from the EnableUserLoadBalancing column as a
		/// YesNo field.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "EnableUserLoadBalancing", "EnableLoadBalancing", FieldType.YesNo, 32, "", "", "", "EnableLoadBalancing")]
		public bool EnableLoadBalancing { get; set; }

		[DataLocation("ExtendedResourceServer", "URL", "URL", FieldType.LongText, 32, "", "", "", "URL")]
		public string URL { get; set; }

		/// <summary>
		/// FailedRedirectionAttempts and LastFailedRedirectionAttempt are read side by side, as a
		/// count and a time.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "FailedRedirectionAttempts", "FailedRedirectionAttempts", FieldType.WholeNumber, 32, "", "", "", "FailedRedirectionAttempts")]
		public int FailedRedirectionAttempts { get; set; }

		/// <summary>
		/// DateTime is a value type, so an empty column cannot show as null here.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "LastFailedRedirectionAttempt", "LastFailedRedirectionAttempt", FieldType.Date, 32, "", "", "", "LastFailedRedirectionAttempt")]
		public DateTime LastFailedRedirectionAttempt { get; set; }

		/// <summary>
		/// The CurrentUserCount property is read from the UserCount column.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "UserCount", "CurrentUserCount", FieldType.WholeNumber, 32, "", "", "", "CurrentUserCount")]
		public int CurrentUserCount { get; set; }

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
