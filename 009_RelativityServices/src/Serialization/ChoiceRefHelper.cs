using Relativity.Kepler.Serialization;
using Relativity.Services.Choice;
using Relativity.Services.Exceptions;
using Relativity.Services.Field;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace Relativity.Services.Serialization
{
    /// <summary>
    /// This class is used for service serialization. It de-serializes loosely typed objects
    /// into strongly-typed choice objects.
    /// </summary>
    public class ChoiceRefHelper : IChoiceRefHelper
    {
        /// <summary>
        /// Deserializes an object into a simple, strongly-typed ChoiceRef object.
        /// </summary>
        /// <param name="choiceObject">The object or objects to deserialize.</param>
        /// <returns>The deserialized object.</returns>
        public ChoiceRef DeserializeChoiceRef(object choiceObject)
        {
            // An already typed ChoiceRef is returned as is, without this validation.
            if (choiceObject is not ChoiceRef validChoice)
            {
                int artifactId = 0;
                List<Guid> guids = new List<Guid>();
                string name = string.Empty;

                if (choiceObject is ExpandoObject)
                {
                    dynamic dynamicChoice = choiceObject;

                    if (TransformHelpers.ExpandoContainsKey(dynamicChoice, "ArtifactID"))
                    {
                        artifactId = TransformHelpers.ObjectAsLongToInt(dynamicChoice.ArtifactID, "ArtifactID");
                    }

                    if (TransformHelpers.ExpandoContainsKey(dynamicChoice, "Guids"))
                    {
                        guids = TransformHelpers.ObjectAsListObjectToListGuid(dynamicChoice.Guids, "Guids");
                    }

                    if (TransformHelpers.ExpandoContainsKey(dynamicChoice, "Name"))
                    {
                        name = dynamicChoice.Name.ToString();
                    }
                }

                // Name alone never identifies a choice; either an ArtifactID of 1 or more or at
                // least one Guid is required. Any input that is neither a ChoiceRef nor an
                // ExpandoObject keeps the defaults here and is always rejected.
                if (artifactId < 1 && (guids == null || !guids.Any()))
                {
                    throw new ServiceSerializationException("Could not deserialize ChoiceRef");
                }

                validChoice = new ChoiceRef { ArtifactID = artifactId, Guids = guids, Name = name };
            }

            return validChoice;
        }

        /// <summary>
        /// De-serializes an object that is expected to be IEnumerable&lt;object&gt; to 
        /// IEnumerable&lt;ChoiceRef&gt; while using the internal DeserializeChoiceRef.
        /// </summary>
        /// <param name="choiceListObjects">The object or objects to deserialize.</param>
        /// <returns>The deserialized object.</returns>
        /// <exception cref="ServiceSerializationException">Thrown when object can't be deserialized using
        /// the internal DeserializeChoiceRef function.</exception>
        public IEnumerable<ChoiceRef> DeserializeChoiceRefEnumerable(object choiceListObjects)
        {
            if (choiceListObjects is IEnumerable<object>)
            {
                // Select is deferred, so a bad element throws only when the result is enumerated,
                // not when this method returns.
                return (choiceListObjects as IEnumerable<object>).Select(DeserializeChoiceRef);
            }
            else
            {
                throw new ServiceSerializationException("Could not deserialize a valid ChoiceRef List");
            }
        }

        /// <summary>
        /// Deserializes an object into a simple, strongly-typed MultipleChoiceFieldUpdateValue object.
        /// </summary>
        /// <param name="value">The object or objects to deserialize.</param>
        /// <returns>The deserialized object.</returns>
        public MultipleChoiceFieldUpdateValue DeserializeMultiChoiceFieldUpdateValue(object value)
        {
            // An already typed update value is returned unchanged.
            if (value is not MultipleChoiceFieldUpdateValue validValue)
            {
                dynamic newValue = value;
                // A missing Behavior key leaves the enum default in place.
                FieldUpdateBehavior behavior = default(FieldUpdateBehavior);
                // A missing Choices key gives an empty list rather than null.
                IEnumerable<ChoiceRef> choices = Enumerable.Empty<ChoiceRef>();

                if (TransformHelpers.ExpandoContainsKey(newValue, "Behavior"))
                { 
                    behavior = parseEnum(newValue.Behavior);
                }

                if (TransformHelpers.ExpandoContainsKey(newValue, "Choices"))
                {
                    // A Choices value that is not an IEnumerable of object throws a
                    // ServiceSerializationException.
                    choices = DeserializeChoiceRefEnumerable(newValue.Choices);
                }
               
                validValue = new MultipleChoiceFieldUpdateValue { Behavior = behavior, Choices = choices };
            }

            return validValue;
        }

        /// <summary>
        /// Converts string to enum by searching the enum for a match of the string.
        /// </summary>
        /// <param name="value">The value to be evaluated.</param>
        /// <returns>The FieldUpdateBehavior matching the passed in-value, or the default value.</returns>
        private FieldUpdateBehavior parseEnum(object value)
        {
            FieldUpdateBehavior behavior = 0;
            // Enum.TryParse is case-sensitive and also accepts numeric text. "1" parses to the
            // value 1 even if no named member has it, while "merge" fails unless a member is
            // spelled exactly that way.
            if (Enum.TryParse(value.ToString(), out behavior))
            {
                return behavior;
            }
            // Unreadable text falls back to the default behaviour instead of throwing.
            return default(FieldUpdateBehavior);
        }
    }
}
