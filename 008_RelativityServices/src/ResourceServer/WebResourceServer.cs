/*
 * Describes a web resource server as ResourceServerRef plus a status choice, a load balancing
 * flag, a URL, redirection failure tracking, a user count and audit fields. Each is mapped by
 * DataLocation attributes to ResourceServer or ExtendedResourceServer columns. No constructor is
 * declared, so only ServerType is created, and Status and the UserRef properties start null.
 */
using System;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	public class WebResourceServer: ResourceServerRef
	{
		/// <summary>
		/// Status is not created by this class, so it is null on a new instance until a caller
		/// assigns it.
		/// </summary>
		[DataLocation("ResourceServer", "Status", "StatusID", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "Status")]
		[DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "Status")]
		[DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", (int)ArtifactType.ResourceServer, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
		public ChoiceRef Status { get; set; }

		/// <summary>
		/// EnableLoadBalancing reads the YesNo column EnableUserLoadBalancing into a bool, which is
		/// false until set.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "EnableUserLoadBalancing", "EnableLoadBalancing", FieldType.YesNo, (int)ArtifactType.ResourceServer, "", "", "", "EnableLoadBalancing")]
		public bool EnableLoadBalancing { get; set; }

		[DataLocation("ExtendedResourceServer", "URL", "URL", FieldType.LongText, (int)ArtifactType.ResourceServer, "", "", "", "URL")]
		public string URL { get; set; }

		/// <summary>
		/// The failure count is 0 and the last failure date is DateTime.MinValue until a value is
		/// loaded or set. Each is read from its own column.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "FailedRedirectionAttempts", "FailedRedirectionAttempts", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "FailedRedirectionAttempts")]
		public int FailedRedirectionAttempts { get; set; }

		[DataLocation("ExtendedResourceServer", "LastFailedRedirectionAttempt", "LastFailedRedirectionAttempt", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "LastFailedRedirectionAttempt")]
		public DateTime LastFailedRedirectionAttempt { get; set; }

		/// <summary>
		/// CurrentUserCount reads the UserCount column under the alias CurrentUserCount, and is 0
		/// when unset.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "UserCount", "CurrentUserCount", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "CurrentUserCount")]
		public int CurrentUserCount { get; set; }

		/// <summary>
		/// The creator's ID and name come from two columns grouped under SystemCreatedBy, and the
		/// reference is null until assigned.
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
