/*
 * Converts FieldValuePair models to and from the loosely typed shape used by the serialization
 * layer. Serializing copies Field and Value unchanged into an anonymous object. Deserializing
 * reads a dynamic object, rebuilds the field reference first, and then uses that field to choose
 * how the raw value is converted. The helper objects are created once per serializer and hold the
 * conversion logic for each value type.
 */
using Relativity.Kepler.Serialization;

namespace Relativity.Services.Objects.Serialization
{
	using System.Dynamic;

	using Relativity.Kepler.Serialization;
	using Relativity.Services.Exceptions.V1.ConstraintViolation;
	using Relativity.Services.Exceptions.V1.Validation;
	using Relativity.Services.DataContracts.DTOs;
	using Relativity.Services.Field;
	using Relativity.Services.FieldHasDependents;
	using Relativity.Services.FileType;
	using Relativity.Services.ObjectType;
	using Relativity.Services.Serialization;

	public class FieldValuePairSerializer : IModelSerializer<FieldValuePair>
	{
		private FieldRefSerializer _fieldRefSerializer;
		private IChoiceRefHelper _choiceRefHelper;
		private IRelativityObjectRefHelper _relativityObjectRefHelper;
		private IDateHelper _dateHelper;
		private IUserRefHelper _userRefHelper;
		private IFileRefHelper _fileRefHelper;

		public FieldValuePairSerializer()
		{
			this._fieldRefSerializer = new FieldRefSerializer();
			this._choiceRefHelper = new ChoiceRefHelper();
			this._relativityObjectRefHelper = new RelativityObjectRefHelper();
			this._dateHelper = new DateHelper();
			this._userRefHelper = new UserRefHelper();
			this._fileRefHelper = new FileRefHelper();
		}

		public object TransformForSerialize(FieldValuePair model)
		{
			return new
			{
				Field = model.Field,
				Value = model.Value
			};
		}

		/// <summary>
		/// If the input has no Field or Value key, that property is left null rather than causing
		/// an error.
		/// </summary>
		public FieldValuePair TransformForDeserialize(object data)
		{
			dynamic obj = data;

			FieldRef field = null;

			object value = null;
			if (TransformHelpers.ExpandoContainsKey(obj, "Field"))
			{
				field = this._fieldRefSerializer.TransformForDeserialize(obj.Field);
			}

			// Field is read before Value because TransformValue needs it to pick a conversion.
			// When Field is missing, the value comes back as received.
			if (TransformHelpers.ExpandoContainsKey(obj, "Value"))
			{
				value = this.TransformValue(field, obj.Value);
			}

			return new FieldValuePair
			{
				Field = field,
				Value = value
			};
		}

		private object TransformValue(FieldRef field, object value)
		{
			// Security fields become a SecurityFieldValue holding only the flags present in the
			// input. Any flag that is absent keeps the new object's default.
			if (field is SecurityFieldRef)
			{
				dynamic expandoValue = value;
				var securityFieldValue = new SecurityFieldValue();
				if (TransformHelpers.ExpandoContainsKey(expandoValue, "OverwriteInheritedSecurity"))
				{
					securityFieldValue.OverwriteInheritedSecurity = expandoValue.OverwriteInheritedSecurity;
				}

				if (TransformHelpers.ExpandoContainsKey(expandoValue, "UserCanEditSecurity"))
				{
					securityFieldValue.UserCanEditSecurity = expandoValue.UserCanEditSecurity;
				}

				value = securityFieldValue;
			}

			dynamic dynamicValue = value;
			// Only FieldMetadata carries a FieldType, so any other field reference skips the
			// switch and its value passes through.
			var metadataField = field as FieldMetadata;
			if (metadataField != null)
			{
				var fieldType = metadataField.FieldType;
				switch (fieldType)
				{
					case FieldType.Code:
						value = this._choiceRefHelper.DeserializeChoiceRef(value);
						break;
					case FieldType.MultiCode:
						// A value given as an object with a Behavior key is read as an update
						// instruction. Anything else, such as a plain list, is read as a
						// collection of choice references.
						if (dynamicValue is ExpandoObject && TransformHelpers.ExpandoContainsKey(dynamicValue, "Behavior"))
						{
							value = this._choiceRefHelper.DeserializeMultiChoiceFieldUpdateValue(value);
						}
						else
						{
							value = this._choiceRefHelper.DeserializeChoiceRefEnumerable(value);
						}

						break;
					case FieldType.Object:
						value = this._relativityObjectRefHelper.DeserializeRelativityObjectRef(value);
						break;
					case FieldType.MultiObject:
						if (dynamicValue is ExpandoObject && TransformHelpers.ExpandoContainsKey(dynamicValue, "Behavior"))
						{
							value = this._relativityObjectRefHelper.DeserializeMultiObjectFieldUpdateValue(value);
						}
						else
						{
							value = this._relativityObjectRefHelper.DeserializeRelativityObjectRefEnumerable(value);
						}

						break;
					case FieldType.Date:
						value = this._dateHelper.DeserializeDate(value);
						break;
					case FieldType.User:
						value = this._userRefHelper.DeserializeUserRef(value);
						break;
					case FieldType.File:
						value = this._fileRefHelper.DeserializeFileRef(value);
						break;
					// Any other field type, such as text or a number, keeps the value exactly as
					// deserialized.
					default:
						break;
				}
			}

			return value;
		}
	}
}
