/*
 * Converts RelativityObjectRef models to and from the loosely typed data handled by a Kepler model
 * serializer. Serializing copies four properties into an anonymous object. Deserializing reads a
 * dynamic object and fills a new model from the same four keys, each only if it is present. Object
 * type references are handed to a helper created once per serializer.
 */
namespace Relativity.Services.Serialization
{
	using System.Dynamic;

	using global::Relativity.Kepler.Serialization;
	using global::Relativity.Services.ObjectTypeReference;
	using global::Relativity.Services.Objects.Models;

	/// <summary>
	/// Serializer that converts RelativityObjectRef instances to dynamic modeles.
	/// </summary>
	public class RelativityObjectRefSerializer : IModelSerializer<RelativityObjectRef>
	{
		private readonly IObjectTypeRefHelper _objectTypeRefHelper;

		/// <summary>
		/// Initializes a new instance of the <see cref="RelativityObjectRefSerializer"/> class.
		/// </summary>
		public RelativityObjectRefSerializer()
		{
			this._objectTypeRefHelper = new ObjectTypeRefHelper();
		}

		/// <inheritdoc />
		public RelativityObjectRef TransformForDeserialize(object data)
		{
			// Starting from a new instance means any key missing from the data leaves that
			// property at its default value.
			return PopulateRelativityObjectRef(data, new RelativityObjectRef());
		}

		/// <inheritdoc />
		public object TransformForSerialize(RelativityObjectRef model)
		{
			// The anonymous property names match the keys read back during deserialization, so
			// serialized output can be read back into a model.
			return new
						{
							model.ArtifactID,
							model.Guids,
							model.ObjectTypeRef,
							model.DisplayText
						};
		}

		private RelativityObjectRef PopulateRelativityObjectRef(dynamic expandoRelativityObjectRef, RelativityObjectRef relativityObjectRefToPopulate)
		{
			if (TransformHelpers.ExpandoContainsKey(expandoRelativityObjectRef, "ArtifactID"))
			{
				// The value is passed as an object expected to hold a long and is converted to
				// int.
				relativityObjectRefToPopulate.ArtifactID = TransformHelpers.ObjectAsLongToInt(expandoRelativityObjectRef.ArtifactID, "ArtifactID");
			}

			if (TransformHelpers.ExpandoContainsKey(expandoRelativityObjectRef, "DisplayText"))
			{
				relativityObjectRefToPopulate.DisplayText = (string) expandoRelativityObjectRef.DisplayText;
			}

			if (TransformHelpers.ExpandoContainsKey(expandoRelativityObjectRef, "Guids"))
			{
				// The raw list of objects is converted into a list of Guid values.
				relativityObjectRefToPopulate.Guids =
					TransformHelpers.ObjectAsListObjectToListGuid(expandoRelativityObjectRef.Guids, "Guids");
			}

			if (TransformHelpers.ExpandoContainsKey(expandoRelativityObjectRef, "ObjectTypeRef"))
			{
				// The nested reference is handed to the helper instead of being read here field by
				// field.
				relativityObjectRefToPopulate.ObjectTypeRef = this._objectTypeRefHelper.DeserializeObjectTypeRef(expandoRelativityObjectRef.ObjectTypeRef);
			}

			return relativityObjectRefToPopulate;
		}
	}
}
