/*
 * Converts field references to and from the dynamic data a Kepler serializer handles. Serializing
 * keeps four identifying members in an anonymous object. Deserializing picks SecurityFieldRef,
 * FieldMetadata or plain FieldRef from the data's keys, then copies only the members present.
 */
using System;
using Relativity.Kepler.Serialization;
using Relativity.Services.Field;

namespace Relativity.Services.Objects.Serialization
{
    public class FieldRefSerializer : IModelSerializer<FieldRef>
    {
        public object TransformForSerialize(FieldRef model)
        {
            return new { model.ArtifactID, model.Guids, model.Name, model.ViewFieldID };
        }

        public FieldRef TransformForDeserialize(dynamic data)
        {
            // The name check runs first, so data named "Security" becomes a SecurityFieldRef even
            // when it also carries FieldType.
            if (TransformHelpers.ExpandoContainsKey(data, "Name") && data.Name.Equals("Security"))
            {
                return PopulateFieldRef(data, new SecurityFieldRef());
            }
            if (TransformHelpers.ExpandoContainsKey(data, "FieldType"))
            {
                dynamic fieldMetadata = PopulateFieldRef(data, new FieldMetadata());
                // The variable is dynamic so FieldType can be set on the returned FieldRef-typed
                // value.
                fieldMetadata.FieldType = parseEnum<FieldType>(data.FieldType);
                return fieldMetadata;
            }
            return PopulateFieldRef(data, new FieldRef());
        }

        private T parseEnum<T>(string value)
        {
            // Matching ignores case, so "text" and "Text" give the same member; an unknown name
            // makes Enum.Parse throw.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        private FieldRef PopulateFieldRef(dynamic expandoFieldref, FieldRef fieldRefToPopulate)
        {
            // Keys missing from the data leave the target's defaults untouched, so partial input
            // still yields an object.
            if (TransformHelpers.ExpandoContainsKey(expandoFieldref, "ArtifactID"))
            {
                fieldRefToPopulate.ArtifactID = TransformHelpers.ObjectAsLongToInt(expandoFieldref.ArtifactID, "ArtifactID");
            }
            if (TransformHelpers.ExpandoContainsKey(expandoFieldref, "Name"))
            {
                fieldRefToPopulate.Name = expandoFieldref.Name;
            }
            if (TransformHelpers.ExpandoContainsKey(expandoFieldref, "Guids"))
            {
                fieldRefToPopulate.Guids = TransformHelpers.ObjectAsListObjectToListGuid(expandoFieldref.Guids, "Guids");
            }
            if (TransformHelpers.ExpandoContainsKey(expandoFieldref, "ViewFieldID"))
            {
                fieldRefToPopulate.ViewFieldID = TransformHelpers.ObjectAsLongToInt(expandoFieldref.ViewFieldID, "ViewFieldID");
            }
            return fieldRefToPopulate;
        }
    }
}
