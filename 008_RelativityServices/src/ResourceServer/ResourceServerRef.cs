/*
 * Holds the fields that identify a resource server: ArtifactID, Name and a server type reference.
 * Every server class in this namespace derives from it.
 */
using Relativity.Kepler.Services;

namespace Relativity.Services.ResourceServer
{
	[PDVMagic]
	public class ResourceServerRef
	{
		/// <summary>
		/// Derived constructors run this first, so ServerType is not null on a new instance of any
		/// subclass.
		/// </summary>
		public ResourceServerRef()
		{
			this.ServerType = new ResourceServerTypeRef();
		}

		[DataLocation("ExtendedResourceServer", "ArtifactID", "ArtifactID", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "", "", "", "ArtifactID")]
		public int ArtifactID { get; set; }

		[DataLocation("ExtendedResourceServer", "Name", "Name", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "", "", "", "Name")]
		public string Name { get; set; }

		/// <summary>
		/// The type ID is read from ResourceServer and the type name from ExtendedResourceServer.
		/// </summary>
		[DataLocation("ResourceServer", "Type", "ServerType", FieldType.WholeNumber, (int)ArtifactType.ResourceServer, "ArtifactID", "", "", "ServerType")]
		[DataLocation("ExtendedResourceServer", "Type", "ServerTypeName", FieldType.FixedLengthText, (int)ArtifactType.ResourceServer, "Name", "", "", "ServerType")]
		public ResourceServerTypeRef ServerType { get; set; }
	}
}
