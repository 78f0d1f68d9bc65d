using System;
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.User;

namespace Relativity.Services.ResourceServer
{
	/// <summary>
	/// A Agent model that exposes values on the Resource Server object that is specific to Agent Servers.
	/// </summary>
	public class AgentServer : ResourceServerRef
    {
        /// <summary> 
        /// The status of the Agent Server.
        /// </summary>
        [DataLocation("ResourceServer", "Status", "StatusID", FieldType.WholeNumber, 32, "ArtifactID", "", "", "Status")]
        [DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, 32, "Name", "", "", "Status")]
        [DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", 32, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
        public ChoiceRef Status { get; set; }

		/// <summary>
		/// The temporary directory.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "URL", "URL", FieldType.LongText, 32, "", "", "", "TempDirectory")]
		public string TempDirectory { get; set; }

        /// <summary>
        /// The created by user of the resource server object.
        /// </summary>
        [DataLocation("ExtendedResourceServer", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, 32, "ArtifactID", "", "", "SystemCreatedBy")]
        [DataLocation("ExtendedResourceServer", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, 32, "Name", "", "", "SystemCreatedBy")]
        public UserRef SystemCreatedBy { get; set; }
		
        /// <summary>
        /// The last modified by user of the resource server object.
        /// </summary>
        [DataLocation("ExtendedResourceServer", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, 32, "ArtifactID", "", "", "SystemLastModifiedBy")]
        [DataLocation("ExtendedResourceServer", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, 32, "Name", "", "", "SystemLastModifiedBy")]
        public UserRef SystemLastModifiedBy { get; set; }
		
        /// <summary>
        /// The created on date of the resource server.
        /// </summary>
        [DataLocation("ExtendedResourceServer", "CreatedOn", "SystemCreatedOn", FieldType.Date, 32, "", "", "", "SystemCreatedOn")]
        public DateTime SystemCreatedOn { get; set; }
		
        /// <summary>
        /// The last modified on date of the resource server.
        /// </summary>
        [DataLocation("ExtendedResourceServer", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, 32, "", "", "", "SystemLastModifiedOn")]
        public DateTime SystemLastModifiedOn { get; set; }
	}
}
