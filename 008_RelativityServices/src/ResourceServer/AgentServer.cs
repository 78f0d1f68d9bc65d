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
        [DataLocation("ResourceServer", "Status", "StatusID", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "Status")]
        [DataLocation("ExtendedResourceServer", "Status", "StatusName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "Status")]
        [DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", (int)ArtifactType.ResourceServer, "Guids", "ArtifactID", "ResourceServer", "Status", "", "", "Status")]
        public ChoiceRef Status { get; set; }

		/// <summary>
		/// The temporary directory.
		/// </summary>
		[DataLocation("ExtendedResourceServer", "URL", "URL", FieldType.LongText, (int)ArtifactType.ResourceServer, "", "", "", "TempDirectory")]
		public string TempDirectory { get; set; }

        /// <summary>
        /// The created by user of the resource server object.
        /// </summary>
        [DataLocation("ExtendedResourceServer", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemCreatedBy")]
        [DataLocation("ExtendedResourceServer", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemCreatedBy")]
        public UserRef SystemCreatedBy { get; set; }
		
        /// <summary>
        /// The last modified by user of the resource server object.
        /// </summary>
        [DataLocation("ExtendedResourceServer", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "SystemLastModifiedBy")]
        [DataLocation("ExtendedResourceServer", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "SystemLastModifiedBy")]
        public UserRef SystemLastModifiedBy { get; set; }
		
        /// <summary>
        /// The created on date of the resource server.
        /// </summary>
        [DataLocation("ExtendedResourceServer", "CreatedOn", "SystemCreatedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemCreatedOn")]
        public DateTime SystemCreatedOn { get; set; }
		
        /// <summary>
        /// The last modified on date of the resource server.
        /// </summary>
        [DataLocation("ExtendedResourceServer", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, (int)ArtifactType.ResourceServer, "", "", "", "SystemLastModifiedOn")]
        public DateTime SystemLastModifiedOn { get; set; }
	}
}
