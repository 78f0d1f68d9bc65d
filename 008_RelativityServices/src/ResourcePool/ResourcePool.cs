using Relativity.Kepler.Services;
using Relativity.Services.User;
using System;
using Relativity.Services.Client;

namespace Relativity.Services.ResourcePool
{
	/// <summary>
	/// This represents an ExtendedResourceGroup object in the Relativity system.
	/// </summary>
	[PDVMagic]
	public class ResourcePool : ResourcePoolRef
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ResourcePool()
		{
			// Fills Client so the two Client attribute rows can populate it without meeting null.
			this.Client = new ClientRef();
		}

		#endregion

		#region Fields

		/// <summary>
		/// Every pool field uses -1 where the server fields use 32. The client ID and the client
		/// name are joined into one ClientRef by the final "Client" argument.
		/// </summary>
		[DataLocation("ExtendedResourceGroup", "ClientArtifactID", "Client", FieldType.WholeNumber, -1, "ArtifactID", "", "", "Client")]
		[DataLocation("ExtendedResourceGroup", "ClientName", "ClientName", FieldType.FixedLengthText, -1, "Name", "", "", "Client")]
		public ClientRef Client { get; set; }

		/// <summary>
		/// The Artifact ID of the user who created the resource pool.
		/// </summary>
		[DataLocation("ExtendedResourceGroup", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, -1, "ArtifactID", "", "", "SystemCreatedBy")]
		[DataLocation("ExtendedResourceGroup", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, -1, "Name", "", "", "SystemCreatedBy")]
		public UserRef SystemCreatedBy { get; set; }

		/// <summary>
		/// The Date on which the resource pool was created.
		/// </summary>
		[DataLocation("ExtendedResourceGroup", "CreatedOn", "SystemCreatedOn", FieldType.Date, -1, "", "", "", "SystemCreatedOn")]
		public DateTime SystemCreatedOn { get; set; }

		/// <summary>
		/// The Artifact ID of the user who last modified the resource pool.
		/// </summary>
		[DataLocation("ExtendedResourceGroup", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, -1, "ArtifactID", "", "", "SystemLastModifiedBy")]
		[DataLocation("ExtendedResourceGroup", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, -1, "Name", "", "", "SystemLastModifiedBy")]
		public UserRef SystemLastModifiedBy { get; set; }

		/// <summary>
		/// The Date on which the resouce pool was last modified.
		/// </summary>
		[DataLocation("ExtendedResourceGroup", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, -1, "", "", "", "SystemLastModifiedOn")]
		public DateTime SystemLastModifiedOn { get; set; }

		/// <summary>
		/// Keyword comments placed into the resource pool.
		/// </summary>
		[DataLocation("ExtendedResourceGroup", "Keywords", "Keywords", FieldType.FixedLengthText, -1, "", "", "", "Keywords")]
		public string Keywords { get; set; }

		/// <summary>
		/// The note added to the resource pool.
		/// </summary>
		[DataLocation("ExtendedResourceGroup", "Notes", "Notes", FieldType.LongText, -1, "", "", "", "Notes")]
		public string Notes { get; set; }

		/// <summary>
		/// The AccessControlListID is read as a whole number. Nothing in this class checks it.
		/// </summary>
		[DataLocation("ExtendedResourceGroup", "AccessControlListID", "AccessControlListID", FieldType.WholeNumber, -1, "", "", "", "AccessControlListID")]
		public int AccessControlListID { get; set; }

		#endregion
	}
}
