/*
 * Repeats the ObjectTypeReference type in this namespace and passes each constructor straight to
 * the base. Guids therefore defaults to an empty array unless an array is passed in.
 */
using System;
using Relativity.Services.ObjectTypeReference;

namespace Relativity.Services.PivotProfile
{
	public class ObjectTypeRef : Relativity.Services.ObjectTypeReference.ObjectTypeRef
    {
		public ObjectTypeRef() : base()
		{
		}

		public ObjectTypeRef(int descriptorArtifactTypeID): base(descriptorArtifactTypeID)
		{
		}

		public ObjectTypeRef(Guid[] guids) : base(guids)
		{
		}

		public ObjectTypeRef(string name) : base(name)
		{
		}
	}
}
