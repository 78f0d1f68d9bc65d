/*
 * Turns request values into object references and multi-object field updates. A value already of
 * the target type passes through unchanged, an ExpandoObject is converted by the serializer and
 * then checked, and anything else raises ServiceSerializationException. The list and update
 * readers reuse the single-reference reader for each item, so one bad item fails the whole call.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Relativity.Kepler.Serialization;
using Relativity.Services.Exceptions;
using Relativity.Services.Field;
using Relativity.Services.Objects.Models;

namespace Relativity.Services.Serialization
{
	/// <summary>
	/// De-serializes loosely typed objects into strongly-typed object references.
	/// </summary>
	public class RelativityObjectRefHelper : IRelativityObjectRefHelper
	{
		private readonly RelativityObjectRefSerializer _serializer = new RelativityObjectRefSerializer();

		public RelativityObjectRef DeserializeRelativityObjectRef(object value)
		{
			if (value is RelativityObjectRef typed)
			{
				return typed;
			}

			// Only an ExpandoObject is converted. Any other value, null included, gets null here
			// and so fails the check below.
			RelativityObjectRef objectRef = value is ExpandoObject ? this._serializer.TransformForDeserialize(value) : null;
			// An object is named by an ArtifactID of 1 or more or by at least one Guid.
			if (objectRef == null || (objectRef.ArtifactID < 1 && (objectRef.Guids == null || !objectRef.Guids.Any())))
			{
				throw new ServiceSerializationException("Could not deserialize RelativityObjectRef");
			}

			return objectRef;
		}

		public IEnumerable<RelativityObjectRef> DeserializeRelativityObjectRefEnumerable(object value)
		{
			if (value is IEnumerable<object> items)
			{
				// ToList runs every conversion now, so a bad item throws inside this call rather
				// than later, when the caller enumerates.
				return items.Select(this.DeserializeRelativityObjectRef).ToList();
			}

			throw new ServiceSerializationException("Could not deserialize a valid RelativityObjectRef List");
		}

		public MultipleObjectFieldUpdateValue DeserializeMultiObjectFieldUpdateValue(object value)
		{
			if (value is MultipleObjectFieldUpdateValue typed)
			{
				return typed;
			}

			dynamic update = value;
			// A value that is neither this type nor an ExpandoObject, null included, has no keys,
			// so it comes back with the default Behavior and an empty Objects list.
			var result = new MultipleObjectFieldUpdateValue { Objects = Enumerable.Empty<RelativityObjectRef>() };
			if (TransformHelpers.ExpandoContainsKey(value, "Behavior"))
			{
				FieldUpdateBehavior behavior;
				string behaviorText = update.Behavior?.ToString();
				// TryParse ignores case and also accepts numeric text, so IsDefined is what
				// rejects a number with no named member, e.g. '99'. A null Behavior gives null
				// text and fails as well.
				if (!System.Enum.TryParse(behaviorText, true, out behavior) || !System.Enum.IsDefined(typeof(FieldUpdateBehavior), behavior))
				{
					throw new ServiceSerializationException(string.Format("Invalid Behavior value: '{0}'", behaviorText));
				}

				result.Behavior = behavior;
			}

			if (TransformHelpers.ExpandoContainsKey(value, "Objects"))
			{
				result.Objects = this.DeserializeRelativityObjectRefEnumerable(update.Objects);
			}

			return result;
		}
	}
}
