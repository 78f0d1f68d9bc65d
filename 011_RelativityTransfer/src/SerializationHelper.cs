using System;
using Newtonsoft.Json;

namespace Relativity.Transfer
{
	/// <summary>
	/// Provides support methods for serialization.
	/// </summary>
	public static class SerializationHelper
	{
		/// <summary>
		/// Deserializes a .NET DateTime object from a string.
		/// </summary>
		/// <param name="value">
		/// The string to deserialize.
		/// </param>
		/// <returns>
		/// A .NET DateTime object or <see langword="null" /> when the string is empty or does not represent a valid date and time.
		/// </returns>
		public static DateTime? DeserializeFromDateTime(string value)
		{
			try
			{
				// A null format provider makes DateTime.Parse use the current culture, so the same
				// string can parse differently, or fail, on machines with different regional
				// settings.
				return string.IsNullOrEmpty(value) ? (DateTime?) null : DateTime.Parse(value, null);
			}
			catch (Exception exception)
			{
				// Only parse and argument errors become null. Any other exception is thrown again
				// with its original stack trace.
				if (exception is ArgumentNullException || exception is ArgumentException || exception is FormatException)
				{
					return null;
				}

				throw;
			}
		}

		/// <summary>
		/// Deserializes a .NET object from a JSON string.
		/// </summary>
		/// <typeparam name="T">
		/// The .NET type.
		/// </typeparam>
		/// <param name="json">
		/// A JSON string to parse.
		/// </param>
		/// <returns>
		/// The deserialized object or the default value of <typeparamref name="T" /> when <paramref name="json" /> is empty.
		/// </returns>
		public static T DeserializeFromJson<T>(string json)
		{
			// Both null and "" return default(T), which is null for reference types and zero for
			// value types, instead of letting the JSON parser throw.
			return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
		}

		/// <summary>
		/// Serializes a .NET object to a JSON string.
		/// </summary>
		/// <typeparam name="T">
		/// The .NET type.
		/// </typeparam>
		/// <param name="value">
		/// A .NET object to serialize.
		/// </param>
		/// <returns>
		/// A JSON string from the <paramref name="value" />.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="value" /> is <see langword="null" />.
		/// </exception>
		public static string SerializeToJson<T>(T value)
		{
			return SerializeToJson(value, false);
		}

		/// <summary>
		/// Serializes a .NET object to a JSON string.
		/// </summary>
		/// <typeparam name="T">
		/// The .NET type.
		/// </typeparam>
		/// <param name="value">
		/// A .NET object to serialize.
		/// </param>
		/// <param name="format">
		/// <see langword="true" /> to provide a serialized JSON string that is indented; otherwise, <see langword="false" />.
		/// </param>
		/// <returns>
		/// A JSON string from the <paramref name="value" />.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="value" /> is <see langword="null" />.
		/// </exception>
		public static string SerializeToJson<T>(T value, bool format)
		{
			// For a value type T this check is never true, so only null references are rejected.
			if (value == null)
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (format)
			{
				return JsonConvert.SerializeObject(value, Formatting.Indented);
			}

			return JsonConvert.SerializeObject(value);
		}
	}
}
