namespace Relativity.Services.View
{
	using System;

	using Relativity.Services;
	using Relativity.Services.ObjectTypeReference;

	/// <summary>
	/// This type only forwards each constructor to the base type of the same name. It adds no
	/// members, so a View can refer to it through its own namespace.
	/// </summary>
	public class ObjectTypeRef : Relativity.Services.ObjectTypeReference.ObjectTypeRef
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectTypeRef"/> class.
		/// </summary>
		public ObjectTypeRef()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectTypeRef"/> class.
		/// </summary>
		public ObjectTypeRef(int descriptorArtifactTypeID)
			: base(descriptorArtifactTypeID)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectTypeRef"/> class.
		/// </summary>
		public ObjectTypeRef(Guid[] guids)
			: base(guids)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectTypeRef"/> class.
		/// </summary>
		public ObjectTypeRef(string name)
			: base(name)
		{
		}
	}
}
