using System;
using System.ServiceModel;
using Relativity.Kepler.Services;
using Relativity.Services;
using Relativity.Services.Choice;
using Relativity.Services.Folder;
using Relativity.Services.RelativityApplication;
using Relativity.Services.User;

namespace Relativity.Services.Client
{
		/// <summary>
		/// Used as a response for retrieval of a Client object or objects.  Contains all of the properties for Client Object.
		/// </summary>
		[PDVMagic]
	public class Client : ClientRef
	{
			/// <summary>
			/// Initializes a new instance of the <see cref="Client" /> class.
			/// </summary>
		public Client() : base()
		{
			// Status starts as an empty ChoiceRef with ArtifactID 0 and an empty Guids list, never
			// null. Its name and GUIDs are filled from the three DataLocation mappings on the
			// property below: the status id column, the status name column, and the ArtifactGuid
			// table joined on StatusCodeArtifactID.
			this.Status = new ChoiceRef();
		}
			/// <summary>Gets or sets the Number for the object.</summary>
			[DataLocation("ExtendedClient", "Number",
			"Number", FieldType.FixedLengthText,
			(int)ArtifactType.Client, "", "", "",
			"Number")]
		public string Number { get; set; }
			/// <summary>Gets or sets the Status for the object. This is typically Choice Entity.</summary>		
			[DataLocation("ExtendedClient", "StatusCodeArtifactID",
			"Status", FieldType.WholeNumber,
			(int)ArtifactType.Client, "ArtifactID", "", "",
			"Status", FieldCodeTypeID = 5)]
			[DataLocation("ExtendedClient", "StatusName",
			"StatusName", FieldType.FixedLengthText,
			(int)ArtifactType.Client, "Name", "", "",
			"Status")]
			[DataLocation("ArtifactGuid", "ArtifactGuid",
			"StatusGuids", (int)ArtifactType.Client,
			"Guids", "ArtifactID", "ExtendedClient", 
			"StatusCodeArtifactID", "", "",
			"Status")]
		public ChoiceRef Status { get; set; }
			/// <summary>
			/// Gets or sets the TenancyStatus for the Client.
			/// </summary>
			[DataLocation("ExtendedClient", "TenancyStatus",
			"TenancyStatus", FieldType.YesNo,
			(int)ArtifactType.Client, "", "", "",
			"TenancyStatus")]
		public bool TenancyStatus { get; set; }
		/// <summary>
		/// Gets the user that created the object in the workspace.
		/// </summary>
		[DataLocation("ExtendedClient", "CreatedBy",
		"SystemCreatedBy", FieldType.WholeNumber,
		(int)ArtifactType.Client, "ArtifactID", "", "",
		"SystemCreatedBy")]
		[DataLocation("ExtendedClient", "CreatedByName",
		"SystemCreatedByName", FieldType.FixedLengthText,
		(int)ArtifactType.Client, "Name", "", "",
		"SystemCreatedBy")]
		public UserRef SystemCreatedBy { get; set; }
		/// <summary>
		/// Gets the date when the object was created in the workspace.
		/// </summary>
		[DataLocation("ExtendedClient", "CreatedOn",
		"SystemCreatedOn", FieldType.Date,
		(int)ArtifactType.Client, "", "", "",
		"SystemCreatedOn")]
		public System.DateTime SystemCreatedOn { get; set; }
		/// <summary>
		/// Gets the user who modified the object.
		/// </summary>
		[DataLocation("ExtendedClient", "LastModifiedBy",
		"SystemLastModifiedBy", FieldType.WholeNumber,
		(int)ArtifactType.Client, "ArtifactID", "", "",
		"SystemLastModifiedBy")]
		[DataLocation("ExtendedClient", "LastModifiedByName",
		"SystemLastModifiedByName", FieldType.FixedLengthText,
		(int)ArtifactType.Client, "Name", "", "",
		"SystemLastModifiedBy")]
		public UserRef SystemLastModifiedBy { get; set; }
		/// <summary>
		/// Gets the date when the object was last modified in the workspace.
		/// </summary>
		[DataLocation("ExtendedClient", "LastModifiedOn",
		"SystemLastModifiedOn", FieldType.Date,
		(int)ArtifactType.Client, "", "", "",
		"SystemLastModifiedOn")]
		public System.DateTime SystemLastModifiedOn { get; set; }

		/// <summary>Gets or sets the Keywords for the object.</summary>
		[DataLocation("ExtendedClient", "Keywords",
		"Keywords", FieldType.FixedLengthText,
		(int)ArtifactType.Client, "", "", "",
		"Keywords")]
		public string Keywords { get; set; }
		/// <summary>Gets or sets the Notes for the object.</summary>
		[DataLocation("ExtendedClient", "Notes",
		"Notes", FieldType.LongText,
		(int)ArtifactType.Client, "", "", "",
		"Notes")]
		public string Notes { get; set; }
	}
}
