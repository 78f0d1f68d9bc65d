/*
 * Turns a loosely typed value into an ObjectTypeRef. A value that is already an ObjectTypeRef is
 * returned as is. An ExpandoObject has ArtifactID, DescriptorArtifactTypeID, Guids and Name read
 * where present. Any other input, null included, keeps the defaults and so fails validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Relativity.Kepler.Serialization;

namespace Relativity.Services.Serialization
{
	public class ObjectTypeRefHelper : IObjectTypeRefHelper
	{
		public ObjectTypeReference.ObjectTypeRef DeserializeObjectTypeRef(object objectTypeRef)
		{
			ObjectTypeReference.ObjectTypeRef otr = objectTypeRef as ObjectTypeReference.ObjectTypeRef;
			if (otr == null)
			{
				int artifactId = 0;
				int descriptorArtifactTypeId = 0;
				List<Guid> guids = new List<Guid>();
				string name = string.Empty;


				if (objectTypeRef is System.Dynamic.ExpandoObject)
				{
					dynamic dObject = objectTypeRef;
					if (TransformHelpers.ExpandoContainsKey(dObject, "ArtifactID"))
					{
						artifactId = TransformHelpers.ObjectAsLongToInt(dObject.ArtifactID, "ArtifactID");
					}

					if (TransformHelpers.ExpandoContainsKey(dObject, "DescriptorArtifactTypeID"))
					{
						descriptorArtifactTypeId = TransformHelpers.ObjectAsLongToInt(dObject.DescriptorArtifactTypeID, "DescriptorArtifactTypeID");
					}

					if (TransformHelpers.ExpandoContainsKey(dObject, "Guids"))
					{
						guids = TransformHelpers.ObjectAsListObjectToListGuid(dObject.Guids, "Guids");
					}

					if (TransformHelpers.ExpandoContainsKey(dObject, "Name"))
					{
						name = dObject.Name.ToString();
					}
				}

				// An ID counts only when it is 1 or more. For example, ArtifactID 0 with an empty
				// Name and no Guids throws, while a single Guid alone is enough to pass.
				if (artifactId < 1 && descriptorArtifactTypeId < 1 && string.IsNullOrEmpty(name))
				{
					if (guids == null || !guids.Any())
					{
						throw new Exceptions.ServiceSerializationException("Could not deserialize ObjectTypeRef");
					}
				}

				// The Guids list is copied into an array for the reference.
				otr = new ObjectTypeReference.ObjectTypeRef()
				{
					ArtifactID = artifactId,
					DescriptorArtifactTypeID = descriptorArtifactTypeId,
					Guids = guids.ToArray(),
					Name = name
				};

			}

			return otr;
		}
	}
}
