#region Using Directives

using Relativity.Kepler.Services;

#endregion

namespace Relativity.Services.ResourcePool
{
	/// <summary>
	/// This represents a lightweight reference to a ResourcePool object in the Relativity system. This should
	/// be used anywhere in the API where as ResourcePool would be required as an input parameter, but only
	/// a small amount of data is required to identifty the ResourcePool.
	/// </summary>
	public class ResourcePoolRef
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ResourcePoolRef()
		{
		}

		/// <summary>
		/// Creates a reference to the ResourcePool with the given ArtifactID.
		/// </summary>
		/// <param name="artifactID">The ArtifactID for the ResourcePool.</param>
		public ResourcePoolRef(int artifactID)
		{
			// Only the ID is set, and Name stays null. This is enough to identify a pool when it
			// is passed as an input.
			this.ArtifactID = artifactID;
		}

		#endregion

		#region Fields

		/// <summary>
		/// Refers to the ArtifactID for the <see cref="ResourcePoolRef">ResourcePool</see>.
		/// </summary>
		[DataLocation("ExtendedResourceGroup", "ArtifactID", "ArtifactID", FieldType.WholeNumber, -1, "", "", "", "ArtifactID", ArtifactTypeTableName = "ExtendedResourceGroup", KeyField = true)]
		public int ArtifactID { get; set; }

		/// <summary>
		/// Name, unlike ArtifactID, is not marked KeyField. ArtifactID stays the only key.
		/// </summary>
		[DataLocation("ExtendedResourceGroup", "Name", "Name", FieldType.FixedLengthText, -1, "", "", "", "Name")]
		public string Name { get; set; }

		#endregion
	}
}
