/*
 * Converts Sort models to and from the loose object shape used by serialization: serializing
 * copies Direction, FieldIdentifier and Order into an anonymous object, and deserializing rebuilds
 * a Sort from dynamic data, requiring a valid direction but reading Order only if present.
 */
using System;
using Relativity.Kepler.Serialization;
using Relativity.Services.Exceptions;
using Relativity.Services.Field;

namespace Relativity.Services.Serialization
{
	public class SortSerializer : IModelSerializer<Sort>
	{
		public object TransformForSerialize(Sort model)
		{
			return new
			{
				Direction = model.Direction,
				FieldIdentifier = model.FieldIdentifier,
				Order = model.Order
			};
		}

		public Sort TransformForDeserialize(object data)
		{
			dynamic obj = data;

			var sort = new Sort();

			sort.Direction = GetSortEnum(obj.Direction);
			FieldRefHelper.SetFieldRef(obj.FieldIdentifier, sort.FieldIdentifier, "FieldIdentifier");
			// Order is optional, so a Sort without it keeps its default value.
			if (TransformHelpers.ExpandoContainsKey(obj, "Order"))
			{
				sort.Order = TransformHelpers.ObjectAsLongToInt(obj.Order, "Order");
			}

			return sort;
		}

		internal SortEnum GetSortEnum(object value)
		{
			if (value == null)
			{
				throw new ServiceSerializationException("Invalid Sort Direction value");
			}

			SortEnum result;
			int intValue;
			// Numeric text is checked with IsDefined first because Enum.TryParse would also accept
			// numbers that match no member; for example "7" is rejected unless 7 is a defined
			// value, while other text is matched to a member name in any casing.
			if (int.TryParse(Convert.ToString(value), out intValue))
			{
				if (Enum.IsDefined(typeof(SortEnum), intValue))
				{
					result = (SortEnum)intValue;
				}
				else
				{
					throw new ServiceSerializationException(string.Format("Invalid Sort Direction value: '{0}'", value));
				}
			}
			else
			{
				if (Enum.TryParse(Convert.ToString(value), true, out SortEnum val))
				{
					result = val;
				}
				else
				{
					throw new ServiceSerializationException(string.Format("Invalid Sort Direction value: '{0}'", value));
				}
			}

			return result;
		}
	}
}
