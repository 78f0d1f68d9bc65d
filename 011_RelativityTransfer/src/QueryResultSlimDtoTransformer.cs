using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Relativity.Transfer.Dto;

namespace Relativity.Transfer
{
	/// <summary>
	/// This class is an Asperaside version of Relativity.Services.Objects.DataTransferObjects.QueryResultSlimDtoTransformer.
	/// Unlike the official version, in this version a list of field names has to be explicitly specified.
	/// </summary>
	internal static class QueryResultSlimDtoTransformer
	{
		/// <summary>
		/// Each value in source lines up by position with the field of the same index.
		/// </summary>
		public static T Transform<T>(RelativityObjectSlimDto source, List<FieldDto> fields)
		{
			if (source == null || !source.Values.Any())
			{
				throw new ArgumentException("Source list cannot be empty");
			}

			if (fields == null || !fields.Any())
			{
				throw new ArgumentException("Fields list cannot be empty");
			}

			if (source.Values.Count != fields.Count)
			{
				throw new ArgumentException("Number of fields has to be equal to number of values");
			}

			var jsonPropertyType =
				Assembly.Load("Newtonsoft.Json, Version=6.0.0.0, Culture=neutral, PublicKeyToken=30ad4fe6b2a6aeed")
					.GetType("Newtonsoft.Json.JsonPropertyAttribute");

			var properties =
				typeof(T).GetProperties().Select(property => property.GetCustomAttribute(jsonPropertyType, false))
					.Where(attribute => attribute != null);
			var fieldDtoNames = Enumerable.Empty<string>();

			if (properties.Any())
			{
				// Properties without the attribute were skipped above, so every entry here carries a
				// PropertyName.
				fieldDtoNames = properties.Select(x => ((JsonPropertyAttribute)x).PropertyName);
			}

			// Field names with no matching field are dropped, so names and values stay the same
			// length.
			fieldDtoNames = fieldDtoNames.Where(name => fields.Any(dto => dto.Name.Equals(name)));
			var values = from name in fieldDtoNames
						 select fields.FindIndex(dto => dto.Name.Equals(name)) into index
						 where index != -1
						 select source.Values[index];

			// Zip pairs by position; names and values were filtered alike, so each value meets its
			// own name.
			var result = fieldDtoNames.Zip(values, (name, value) => new KeyValuePair<string, object>(name, value))
				.ToDictionary(pair => pair.Key, pair => pair.Value);
			// Round-trips through JSON so the JsonProperty names map values onto T's properties.
			var serializedResult = JsonConvert.SerializeObject(result);

			try
			{
				return JsonConvert.DeserializeObject<T>(serializedResult);
			}
			catch (Exception e)
			{
				throw new InvalidOperationException(
					$"Could not transform source into object of type: {typeof(T).Name}", e);
			}
		}
	}
}
