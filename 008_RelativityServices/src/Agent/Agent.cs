using System;
using System.ServiceModel;
using Relativity.Kepler.Services;
using Relativity.Services;
using Relativity.Services.Exceptions;
using Relativity.Services.Folder;
using Relativity.Services.ResourceServer;
using Relativity.Services.User;

namespace Relativity.Services.Agent
{
		/// <summary>
		/// Used as a response for retrieval of an object or objects.  Contains basic information about the object as well as all of the properties for that object.
		/// </summary>
		[PDVMagic]
	public class Agent : AgentRef
	{
			/// <summary>Gets or sets the Name for the object.</summary>
			[DataLocation("ExtendedAgent", "Name",
			"Name", FieldType.FixedLengthText,
			(int)ArtifactType.Agent, "", "", "",
			"Name")]
		public string Name { get; set; }
			/// <summary>Gets or sets the AgentType for the object.</summary>		
			[DataLocation("ExtendedAgent", "AgentTypeArtifactID",
			"AgentType", FieldType.WholeNumber,
			(int)ArtifactType.Agent, "ArtifactID", "", "",
			"AgentType")]
			[DataLocation("ExtendedAgent", "AgentTypeName",
			"AgentTypeName", FieldType.FixedLengthText,
			(int)ArtifactType.Agent, "Name", "", "",
			"AgentType")]
			[DataLocation("ArtifactGuid", "ArtifactGuid",
			"AgentTypeGuids", (int)ArtifactType.Agent,
			"Guids", "ArtifactID", "ExtendedAgent",
			"AgentTypeArtifactID", "", "",
			"AgentType")]
		public AgentTypeRef AgentType { get; set; }
			/// <summary>Gets or sets the Server for the object. This typically an EntityID look-up value.</summary>			
			[DataLocation("ExtendedAgent", "ServerArtifactID", "Server", FieldType.WholeNumber,
			(int)ArtifactType.Agent, "ArtifactID", "", "", "Server")]
			//These are where I Joined to the Resource Server Extended to get ResourceServerName
			[DataLocation("ExtendedResourceServer", "Name", "ServerName",
			(int)ArtifactType.Agent, "Name", "ArtifactID", "ExtendedAgent", "ServerArtifactID", "", "", "Server",
			RelationalTableColumnName="ArtifactID",
			RelationalTableColumnName2="ServerArtifactID",
			FieldType=FieldType.FixedLengthText)]
			[DataLocation("ResourceServer", "Type", "ServerType",
			(int)ArtifactType.Agent, "ServerType.ArtifactID", "ArtifactID", "ExtendedAgent", "ServerArtifactID", "", "", "Server",
			RelationalTableColumnName="ArtifactID",
			RelationalTableColumnName2="ServerArtifactID",
			FieldType=FieldType.WholeNumber)]
			//Joined the ServerType with Resource Server Extended for the name for the server type.
			[DataLocation("ExtendedResourceServer", "Type", "ServerTypeName",
			(int)ArtifactType.Agent, "ServerType.Name", "ArtifactID", "ExtendedAgent", "ServerArtifactID", "", "", "Server",
			RelationalTableColumnName="ArtifactID",
			RelationalTableColumnName2="ServerArtifactID",
			FieldType=FieldType.FixedLengthText)]
		public ResourceServerRef Server { get; set; }
			/// <summary>
			/// Gets or sets the Enabled for the Agent.
			/// </summary>
			[DataLocation("ExtendedAgent", "Enabled",
			"Enabled", FieldType.YesNo,
			(int)ArtifactType.Agent, "", "", "",
			"Enabled")]
		public bool Enabled { get; set; }
			/// <summary>
			/// Gets or sets the Interval for the Agent.  Interval is an Whole Numberic that defines how often for an agent to run in minutes.
			/// </summary>
			[DataLocation("ExtendedAgent", "Interval",
			"Interval", FieldType.Decimal,
			(int)ArtifactType.Agent, "", "", "",
			"Interval")]
		public decimal Interval { get; set; }
			/// <summary>
			/// Gets or sets the LoggingLevel for the Agent.
			/// </summary>
			[DataLocation("ExtendedAgent", "LoggingLevel",
			"LoggingLevel", FieldType.WholeNumber,
			(int)ArtifactType.Agent, "", "", "",
			"LoggingLevel")]
		public LoggingLevelEnum LoggingLevel { get; set; }
		/// <summary>
		/// Gets the user that created the object in the workspace.
		/// </summary>
		[DataLocation("ExtendedAgent", "CreatedBy",
		"SystemCreatedBy", FieldType.WholeNumber,
		(int)ArtifactType.Agent, "ArtifactID", "", "",
		"SystemCreatedBy")]
		[DataLocation("ExtendedAgent", "CreatedByName",
		"SystemCreatedByName", FieldType.FixedLengthText,
		(int)ArtifactType.Agent, "Name", "", "",
		"SystemCreatedBy")]
		public UserRef SystemCreatedBy { get; set; }
		/// <summary>
		/// Gets the date when the object was created in the workspace.
		/// </summary>
		[DataLocation("ExtendedAgent", "CreatedOn",
		"SystemCreatedOn", FieldType.Date,
		(int)ArtifactType.Agent, "", "", "",
		"SystemCreatedOn")]
		public System.DateTime SystemCreatedOn { get; set; }
		/// <summary>
		/// Gets the user who modified the object.
		/// </summary>
		[DataLocation("ExtendedAgent", "LastModifiedBy",
		"SystemLastModifiedBy", FieldType.WholeNumber,
		(int)ArtifactType.Agent, "ArtifactID", "", "",
		"SystemLastModifiedBy")]
		[DataLocation("ExtendedAgent", "LastModifiedByName",
		"SystemLastModifiedByName", FieldType.FixedLengthText,
		(int)ArtifactType.Agent, "Name", "", "",
		"SystemLastModifiedBy")]
		public UserRef SystemLastModifiedBy { get; set; }
		/// <summary>
		/// Gets the date when the object was last modified in the workspace.
		/// </summary>
		[DataLocation("ExtendedAgent", "LastModifiedOn",
		"SystemLastModifiedOn", FieldType.Date,
		(int)ArtifactType.Agent, "", "", "",
		"SystemLastModifiedOn")]
		public System.DateTime SystemLastModifiedOn { get; set; }

		/// <summary>Gets or sets the Keywords for the object.</summary>
		[DataLocation("ExtendedAgent", "Keywords",
		"Keywords", FieldType.FixedLengthText,
		(int)ArtifactType.Agent, "", "", "",
		"Keywords")]
		public string Keywords { get; set; }
		/// <summary>Gets or sets the Notes for the object.</summary>
		[DataLocation("ExtendedAgent", "Notes",
		"Notes", FieldType.LongText,
		(int)ArtifactType.Agent, "", "", "",
		"Notes")]
		public string Notes { get; set; }

			/// <summary>
			/// Gets or sets the logging level enum.
			/// </summary>
		public enum LoggingLevelEnum
		{
			/// <summary>
			/// Load in critical mode.
			/// </summary>
			Critical = 1,

			/// <summary>
			/// Load in warning mode.
			/// </summary>
			Warning = 5,

			/// <summary>
			/// Load in all mode.
			/// </summary>
			All = 10
		}
	}
}
