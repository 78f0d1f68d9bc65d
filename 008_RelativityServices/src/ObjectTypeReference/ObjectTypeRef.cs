/*
 * Identifies an object type by its descriptor artifact type ID, its GUIDs or its name; ArtifactID
 * can also be set.
 */
using System;

namespace Relativity.Services.ObjectTypeReference
{
	public class ObjectTypeRef
	{
		public ObjectTypeRef()
		{
			Guids = new Guid[]{};
		}

		public ObjectTypeRef(int descriptorArtifactTypeID)
		{
			DescriptorArtifactTypeID = descriptorArtifactTypeID;
			Guids = new Guid[]{};
		}

		/// <summary>
		/// Stores the given array reference as it is, so passing null leaves Guids null; the other
		/// constructors set an empty array.
		/// </summary>
		public ObjectTypeRef(Guid[] guids)
		{
			Guids = guids;
		}

		public ObjectTypeRef(string name)
		{
			Name = name;
			Guids = new Guid[]{};
		}

		public int DescriptorArtifactTypeID { get; set; }

		public Guid[] Guids { get; set; }

		public string Name { get; set; }

		public int ArtifactID { get; set; }
	}
}
