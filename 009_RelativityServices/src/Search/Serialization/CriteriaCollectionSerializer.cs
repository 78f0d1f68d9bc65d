/*
 * Converts search criteria between CriteriaCollection and condition models and the
 * ExpandoObject/dynamic shapes used by Kepler serialization. Reading a collection walks its
 * Conditions list. Entries holding a "Condition" key become Criteria whose condition is resolved
 * by the CriteriaConditionBase path, which picks the plain or date deserializer from
 * ConditionType. Entries holding their own "Conditions" are read recursively as nested
 * collections. Writing a condition emits ConditionType as the class name minus its trailing
 * "Condition", the same text the reader matches on. Enum values are read by helpers that accept
 * either an integer or a case-insensitive name.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Relativity.Kepler.Serialization;
using Relativity.Services.Exceptions;
using Relativity.Services.Field;
using Relativity.Services.Search;

namespace Relativity.Services.Search.Serialization
{
	/// <summary>
	/// Serializer that converts between JSON objects and CriteriaCollection instances.
	/// </summary>
	public class CriteriaCollectionSerializer : IModelSerializer<CriteriaCollection>, IModelSerializer<CriteriaConditionBase>, IModelSerializer<CriteriaCondition>, IModelSerializer<CriteriaDateCondition>
	{
		/// <summary>
		/// Custom format with a literal T and whole seconds, so fractional seconds and any offset
		/// or DateTimeKind are not written.
		/// </summary>
		private const string DATE_STRING = "yyyy-MM-ddTHH:mm:ss";

		/// <summary>
		/// Transforms the collection to an anonymous object for serialization.
		/// </summary>
		/// <param name="model">The object to transform.</param>
		/// <returns>The transformed object.</returns>
		public object TransformForSerialize(CriteriaCollection model)
		{
			// Only the condition list and the top-level operator are emitted, and the conditions
			// are passed through as model objects.
			return new
			{
				Conditions = model.Conditions,
				BooleanOperator = model.BooleanOperator,
			};
		}

		/// <summary>
		/// Builds a CriteriaCollection from the deserialized dynamic data.
		/// </summary>
		/// <param name="data">The data to transform.</param>
		/// <returns>The resulting CriteriaCollection.</returns>
		public CriteriaCollection TransformForDeserialize(dynamic data)
		{
			CriteriaCollection model = new CriteriaCollection();
			// Conditions is set to an empty list up front, so a collection read from data without
			// a "Conditions" key still has a non-null, empty list.
			model.Conditions = new List<CriteriaBase>();

			if ((bool)TransformHelpers.ExpandoContainsKey(data, "Conditions"))
			{
				if (((List<object>)data.Conditions).Any())
				{
					foreach (dynamic conditionData in data.Conditions)
					{
						// An entry with "Condition" is read as a single criterion even if it also
						// has "Conditions". An entry with neither key is skipped without error.
						if ((bool)TransformHelpers.ExpandoContainsKey(conditionData, "Condition"))
						{
							Criteria criteria = new Criteria()
							{
								Condition = ((IModelSerializer<CriteriaConditionBase>)this).TransformForDeserialize(conditionData.Condition)
							};
							// A per-criterion BooleanOperator is optional. When it is absent, the
							// Criteria keeps whatever default it was constructed with.
							if ((bool)TransformHelpers.ExpandoContainsKey(conditionData, "BooleanOperator"))
								criteria.BooleanOperator = this.GetCriteriaBooleanOperatorEnum(conditionData.BooleanOperator);
							model.Conditions.Add(criteria);
						}
						else if ((bool)TransformHelpers.ExpandoContainsKey(conditionData, "Conditions"))
						{
							// Recursion to the public overload turns a nested group into a
							// CriteriaCollection entry, so groups can nest to any depth the data
							// has.
							model.Conditions.Add(TransformForDeserialize(conditionData));
						}
					}
				}
			}
			
			if ((bool)TransformHelpers.ExpandoContainsKey(data, "BooleanOperator"))
				model.BooleanOperator = this.GetCriteriaBooleanOperatorEnum(data.BooleanOperator);
			
			return model;
		}

		#region NotImplemented_IModelSerializer<CriteriaConditionBase>

		/// <summary>
		/// The base type cannot be written directly. Callers must go through the CriteriaCondition
		/// or CriteriaDateCondition interface so the concrete shape is known.
		/// </summary>
		object IModelSerializer<CriteriaConditionBase>.TransformForSerialize(CriteriaConditionBase model)
		{
			throw new NotImplementedException("The object to be serialized should be of type CriteriaCondition or CriteriaDateCondition.");
		}

		#endregion

		CriteriaConditionBase IModelSerializer<CriteriaConditionBase>.TransformForDeserialize(dynamic data)
		{
			CriteriaConditionBase condition;

			// All four keys must be present before dispatch, even for operators that may not use
			// Value.
			TransformHelpers.CheckForRequiredKeys(data, new List<string>(new[] { "ConditionType", "FieldIdentifier", "Operator", "Value" }));

			// A key that is present but null or empty gets its own message, separate from the
			// missing-key check.
			if (string.IsNullOrEmpty(data.ConditionType))
			{
				throw new ServiceSerializationException("'ConditionType' is missing.");
			}

			// FieldIdentifier must carry at least one of these identifiers. SetFieldRef later
			// copies every one that is present.
			TransformHelpers.DoesOneOfTheseKeysExist(data.FieldIdentifier, new List<string> { "ArtifactID", "Guids", "ViewFieldID", "Name" });
			
			// The match is exact and case-sensitive, and it mirrors the names produced by the
			// Substring logic in the serializers: "CriteriaCondition" becomes "Criteria" and
			// "CriteriaDateCondition" becomes "CriteriaDate".
			if ((string)data.ConditionType == "Criteria")
			{
				condition = ((IModelSerializer<CriteriaCondition>)this).TransformForDeserialize(data);
			}
			else if ((string)data.ConditionType == "CriteriaDate")
			{
				condition = ((IModelSerializer<CriteriaDateCondition>)this).TransformForDeserialize(data);
			}
			else
			{
				throw new ServiceSerializationException(string.Format("Invalid ConditionType: '{0}'", data.ConditionType));
			}

			// NotOperator is applied here, after the concrete deserializer returns, so both
			// condition kinds honour it without handling it themselves.
			if ((bool)TransformHelpers.ExpandoContainsKey(data, "NotOperator")) condition.NotOperator = (bool)data.NotOperator;

			return condition;
		}

		#region IModelSerializer<CriteriaCondition>

		object IModelSerializer<CriteriaCondition>.TransformForSerialize(CriteriaCondition model)
		{
			dynamic data = new ExpandoObject();
			var conditionType = model.GetType();
			// Cuts the name at the last "Condition". For example, "CriteriaDateCondition" has that
			// text at index 12, which gives "CriteriaDate".
			data.ConditionType = conditionType.Name.Substring(0, conditionType.Name.LastIndexOf("Condition"));
			// The plain operator is assigned as the enum value, while the date serializer writes
			// its operator and month as names.
			data.Operator = model.Operator;
			data.FieldIdentifier = model.FieldIdentifier;
			data.NotOperator = model.NotOperator;
			data.Value = model.Value;

			return data;
		}

		CriteriaCondition IModelSerializer<CriteriaCondition>.TransformForDeserialize(dynamic data)
		{
			var model = new CriteriaCondition();

			this.SetFieldRef(data.FieldIdentifier, model);
			model.Operator = this.GetOperatorEnum(data.Operator);

			// A nested object as Value is read as a whole CriteriaCollection.
			// `this.TransformForDeserialize` binds to the public collection overload, because the
			// explicit interface methods are not callable that way.
			if (data.Value is ExpandoObject)
			{
				model.Value = this.TransformForDeserialize(data.Value);
			}
			else
			{
				model.Value = data.Value;
			}

			// Lists are converted by the helper into a typed list. A string only becomes a Guid
			// when it is in the hyphenated 36-character "D" form; any other string stays a string.
			if (model.Value is List<dynamic>)
			{
				model.Value = TransformHelpers.ObjectListToTypedList((List<dynamic>)model.Value, "Value");
			}
			else if (model.Value is string)
			{
				Guid guidValue;
				if (Guid.TryParseExact(model.Value.ToString(), "D", out guidValue))
				{
					model.Value = guidValue;
				}
			}

			return model;
		}

		#endregion

		#region IModelSerializer<CriteriaDateCondition>

		object IModelSerializer<CriteriaDateCondition>.TransformForSerialize(CriteriaDateCondition model)
		{
			dynamic data = new ExpandoObject();
			var conditionType = model.GetType();
			data.ConditionType = conditionType.Name.Substring(0, conditionType.Name.LastIndexOf("Condition"));
			data.Operator = Enum.GetName(typeof(CriteriaDateConditionEnum), model.Operator);
			data.Month = Enum.GetName(typeof(Month), model.Month);
			data.FieldIdentifier = model.FieldIdentifier;
			data.NotOperator = model.NotOperator;
			data.Value = this.SerializeDateTimeRangeOrValue(model.Value);

			return data;
		}

		CriteriaDateCondition IModelSerializer<CriteriaDateCondition>.TransformForDeserialize(dynamic data)
		{
			var model = new CriteriaDateCondition();

			this.SetFieldRef(data.FieldIdentifier, model);	
			model.Operator = this.GetOperatorDateEnum(data.Operator);	
			// The raw value is kept for every operator except the two converted below.
			model.Value = data.Value;
			// WILLOCCURINTHE expects a range given as a number or a name. ISEQUALTO expects a
			// list, which is converted from data.Value rather than from model.Value.
			if (model.Operator == CriteriaDateConditionEnum.WILLOCCURINTHE)
			{
				model.Value = this.GetCriteriaDateConditionDateTimeRangeEnum(model.Value);
			}
			else if (model.Operator == CriteriaDateConditionEnum.ISEQUALTO)
			{
				model.Value = TransformHelpers.ObjectListToTypedList(data.Value, "Value");
			}
			// Month is optional. When absent it keeps the model's default.
			if ((bool)TransformHelpers.ExpandoContainsKey(data, "Month"))
				model.Month = this.GetMonthEnum(data.Month);			
			
			return model;
		}

		#endregion

		/// <summary>
		/// Each identifier key found is copied onto the existing FieldIdentifier, so several can be
		/// set at once. The second helper argument is the key path used as a label.
		/// </summary>
		private void SetFieldRef(ExpandoObject expando, CriteriaConditionBase condition)
		{
			dynamic fieldData = expando;
			if (TransformHelpers.ExpandoContainsKey(expando, "ArtifactID")) condition.FieldIdentifier.ArtifactID = TransformHelpers.ObjectAsLongToInt(fieldData.ArtifactID, "FieldIdentifier.ArtifactID");
			if (TransformHelpers.ExpandoContainsKey(expando, "ViewFieldID")) condition.FieldIdentifier.ViewFieldID = TransformHelpers.ObjectAsLongToInt(fieldData.ViewFieldID, "FieldIdentifier.ViewFieldID");
			if (TransformHelpers.ExpandoContainsKey(expando, "Guids")) condition.FieldIdentifier.Guids = TransformHelpers.ObjectAsListObjectToListGuid(fieldData.Guids, "FieldIdentifier.Guids");
			if (TransformHelpers.ExpandoContainsKey(expando, "Name")) condition.FieldIdentifier.Name = (string)fieldData.Name;
		}

		/// <summary>
		/// DateTimeRange values are written through ToString, single DateTimes in DATE_STRING
		/// format, and DateTime sequences as a List&lt;string&gt;. Anything else, including null,
		/// is returned unchanged.
		/// </summary>
		private object SerializeDateTimeRangeOrValue(object value)
		{
			object serializedValue = value;
			if (value is DateTimeRange)
			{
				serializedValue = value.ToString();
			}
			else if (value is DateTime)
			{
				serializedValue = ((DateTime)value).ToString(DATE_STRING);
			}
			else if (value is IEnumerable<DateTime>)
			{
				serializedValue = new List<string>();
				((List<string>)serializedValue).AddRange(((IEnumerable<DateTime>)value).AsQueryable().Select(x => x.ToString(DATE_STRING)));
			}
			return serializedValue;
		}

		/// <summary>
		/// Null yields 0 without validation. Input that parses as an int must be a defined member,
		/// so with "2", value 2 must exist in DateTimeRange. Other text is matched against member
		/// names ignoring case. Any failure throws ServiceSerializationException.
		/// </summary>
		internal DateTimeRange GetCriteriaDateConditionDateTimeRangeEnum(object value)
		{
			DateTimeRange enumResult = 0;
			if (value != null)
			{
				int intValue;
				if (Int32.TryParse(Convert.ToString(value), out intValue))
				{
					if (Enum.IsDefined(typeof(DateTimeRange), intValue))
					{	
						enumResult = (DateTimeRange)intValue;
					}
					else
					{
						throw new ServiceSerializationException(String.Format("Invalid CriteriaDateCondition DateTimeRange value: '{0}'", value));
					}
				}
				else
				{
					DateTimeRange result;
					if (Enum.TryParse<DateTimeRange>(Convert.ToString(value), true, out result))
					{
						enumResult = result;
					}
					else
					{
						throw new ServiceSerializationException(String.Format("Invalid CriteriaDateCondition DateTimeRange value: '{0}'", value.ToString()));
					}
				}
			}


			return enumResult;
		}

		/// <summary>
		/// Same integer-or-name rules as the DateTimeRange reader, applied to Month. Null yields 0.
		/// </summary>
		internal Month GetMonthEnum(object value)
		{
			Month enumResult = 0;
			if (value != null)
			{
				int intValue;
				if (Int32.TryParse(Convert.ToString(value), out intValue))
				{
					if (Enum.IsDefined(typeof(Month), intValue))
					{
						enumResult = (Month)intValue;
					}
					else
					{
						throw new ServiceSerializationException(String.Format("Invalid CriteriaDateCondition Month value: '{0}'", value));
					}
				}
				else
				{
					Month result;
					if (Enum.TryParse<Month>(Convert.ToString(value), true, out result))
					{
						enumResult = result;
					}
					else
					{
						throw new ServiceSerializationException(String.Format("Invalid CriteriaDateCondition Month value: '{0}'", value.ToString()));
					}
				}
			}


			return enumResult;
		}

		/// <summary>
		/// Same integer-or-name rules, for the plain condition operator. Null yields 0.
		/// </summary>
		internal CriteriaConditionEnum GetOperatorEnum(object value)
		{
			CriteriaConditionEnum enumResult = 0;
			if (value != null)
			{
				int intValue;
				if (Int32.TryParse(Convert.ToString(value), out intValue))
				{
					if (Enum.IsDefined(typeof(CriteriaConditionEnum), intValue))
					{
						enumResult = (CriteriaConditionEnum)intValue;
					}
					else
					{
						throw new ServiceSerializationException(String.Format("Invalid CriteriaDateCondition Operator value: '{0}'.", value));
					}
				}
				else
				{
					CriteriaConditionEnum result;
					if (Enum.TryParse<CriteriaConditionEnum>(Convert.ToString(value), true, out result))
					{
						enumResult = result;
					}
					else
					{
						throw new ServiceSerializationException(String.Format("Invalid CriteriaDateCondition Operator value: '{0}'.", value.ToString()));
					}
				}
			}

			return enumResult;
		}

		/// <summary>
		/// Same integer-or-name rules, for the date condition operator. Null yields 0, so the Value
		/// conversion branches in the date deserializer are skipped unless 0 happens to be one of
		/// those operators.
		/// </summary>
		internal CriteriaDateConditionEnum GetOperatorDateEnum(object value)
		{
			CriteriaDateConditionEnum enumResult = 0;
			if (value != null)
			{
				int intValue;
				if (Int32.TryParse(Convert.ToString(value), out intValue))
				{
					if (Enum.IsDefined(typeof(CriteriaDateConditionEnum), intValue))
					{
						enumResult = (CriteriaDateConditionEnum)intValue;
					}
					else
					{
						throw new ServiceSerializationException(String.Format("Invalid Operator value: '{0}'", value));
					}
				}
				else
				{
					CriteriaDateConditionEnum result;
					if (Enum.TryParse<CriteriaDateConditionEnum>(Convert.ToString(value), true, out result))
					{
						enumResult = result;
					}
					else
					{
						throw new ServiceSerializationException(String.Format("Invalid Operator value: '{0}'", value.ToString()));
					}
				}
			}

			return enumResult;
		}

		/// <summary>
		/// Same integer-or-name rules, used for both per-criterion and collection-level operators.
		/// Null yields 0.
		/// </summary>
		internal BooleanOperatorEnum GetCriteriaBooleanOperatorEnum(object value)
		{
			BooleanOperatorEnum enumResult = 0;
			if (value != null)
			{
				int intValue;
				if (Int32.TryParse(Convert.ToString(value), out intValue))
				{
					if (Enum.IsDefined(typeof(BooleanOperatorEnum), intValue))
					{
						enumResult = (BooleanOperatorEnum)intValue;
					}
					else
					{
						throw new ServiceSerializationException(String.Format("Invalid Condition BooleanOperator value: '{0}'", value));
					}
				}
				else
				{
					BooleanOperatorEnum result;
					if (Enum.TryParse<BooleanOperatorEnum>(Convert.ToString(value), true, out result))
					{
						enumResult = result;
					}
					else
					{
						throw new ServiceSerializationException(String.Format("Invalid Condition BooleanOperator value: '{0}'", value.ToString()));
					}
				}
			}

			return enumResult;
		}
	}
}
