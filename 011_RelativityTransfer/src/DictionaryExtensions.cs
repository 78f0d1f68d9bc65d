/*
 * Reads typed settings from a dictionary of objects keyed by string. Each getter passes its own
 * parser to one shared routine. That routine returns the stored value as it is when it already has
 * the wanted type, otherwise parses its invariant-culture text, and falls back to the caller's
 * default when it can't.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	/// <summary>
	/// Typed getters over a configuration dictionary. A value is stored either as its own type or as text;
	/// a missing or unreadable value gives the default.
	/// </summary>
	public static class DictionaryExtensions
	{
		public static bool GetBooleanValue(this IDictionary<string, object> dictionary, string key, bool defaultValue) =>
			GetValue(dictionary, key, defaultValue, text => bool.Parse(text));

		public static double GetDoubleValue(this IDictionary<string, object> dictionary, string key, double defaultValue) =>
			GetValue(dictionary, key, defaultValue, text => double.Parse(text, CultureInfo.InvariantCulture));

		public static Guid GetGuidValue(this IDictionary<string, object> dictionary, string key, Guid defaultValue) =>
			GetValue(dictionary, key, defaultValue, text => Guid.Parse(text));

		public static int GetInt32Value(this IDictionary<string, object> dictionary, string key, int defaultValue) =>
			GetValue(dictionary, key, defaultValue, text => int.Parse(text, CultureInfo.InvariantCulture));

		public static long GetInt64Value(this IDictionary<string, object> dictionary, string key, long defaultValue) =>
			GetValue(dictionary, key, defaultValue, text => long.Parse(text, CultureInfo.InvariantCulture));

		public static string GetStringValue(this IDictionary<string, object> dictionary, string key, string defaultValue) =>
			GetValue(dictionary, key, defaultValue, text => text);

		public static T GetEnumValue<T>(this IDictionary<string, object> dictionary, string key, T defaultValue)
			where T : struct =>
			GetValue(dictionary, key, defaultValue, text => (T)Enum.Parse(typeof(T), text, true));

		public static Uri GetUriValue(this IDictionary<string, object> dictionary, string key, Uri defaultValue) =>
			GetValue(dictionary, key, defaultValue, text => new Uri(text, UriKind.RelativeOrAbsolute));

		private static T GetValue<T>(IDictionary<string, object> dictionary, string key, T defaultValue, Func<string, T> parse)
		{
			// A null dictionary, an absent key and a null value all give the default.
			if (dictionary == null || !dictionary.TryGetValue(key, out object value) || value == null)
			{
				return defaultValue;
			}

			// Value types are not converted into one another. A stored long 5 read as Int32 is not
			// an int, so its text "5" is parsed and gives 5. A stored 1.5 gives the text "1.5",
			// which int.Parse rejects, so the default comes back.
			if (value is T typed)
			{
				return typed;
			}

			try
			{
				// Only format, argument and overflow failures give the default. bool.Parse("yes"),
				// an unknown enum name, and "99999999999" read as Int32 each do. Any other
				// exception from a parser propagates.
				return parse(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			catch (FormatException)
			{
				return defaultValue;
			}
			catch (ArgumentException)
			{
				return defaultValue;
			}
			catch (OverflowException)
			{
				return defaultValue;
			}
		}
	}
}
