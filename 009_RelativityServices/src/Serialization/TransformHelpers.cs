/*
 * Gives the service layer one place to check that request keys are present and to turn loose
 * values into an int, a Guid list or a typed list. The key checks treat anything that is not an
 * IDictionary<string, object> as having no keys. Each reader either returns a value of the target
 * type or throws, so a caller never receives a partly converted value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Relativity.Services.Exceptions;

namespace Relativity.Kepler.Serialization
{
	/// <summary>
	/// Reads loosely typed request data (an ExpandoObject whose numbers are long and whose arrays
	/// are List&lt;object&gt;) into typed values; a value that can't be read raises a
	/// ServiceSerializationException naming it.
	/// </summary>
	public static class TransformHelpers
	{
		public static bool ExpandoContainsKey(object expando, string key)
		{
			return expando is IDictionary<string, object> members && members.ContainsKey(key);
		}

		public static bool DoesOneOfTheseKeysExist(object expando, List<string> keys, bool throwIfNone = true)
		{
			// With an empty key list nothing is found, so a call with the default throwIfNone
			// throws.
			bool found = keys.Any(key => ExpandoContainsKey(expando, key));
			if (!found && throwIfNone)
			{
				throw new ServiceSerializationException(string.Format("One of these parameters is required: {0}.", string.Join(", ", keys)));
			}

			return found;
		}

		public static void CheckForRequiredKeys(object expando, List<string> keys)
		{
			// Only the first missing key, in list order, is named in the error.
			string missing = keys.FirstOrDefault(key => !ExpandoContainsKey(expando, key));
			if (missing != null)
			{
				throw new ServiceSerializationException(string.Format("'{0}' is missing.", missing));
			}
		}

		public static int ObjectAsLongToInt(object value, string label)
		{
			switch (value)
			{
				case int i:
					return i;
				// Request numbers arrive as long, and one inside int's range narrows: 42L gives
				// 42, while 3000000000L falls through to default and throws.
				case long l when l >= int.MinValue && l <= int.MaxValue:
					return (int)l;
				case short s:
					return s;
				case byte b:
					return b;
				default:
					throw new ServiceSerializationException(string.Format("Parameter '{0}' has an invalid value.  Expecting an integer.", label));
			}
		}

		public static List<Guid> ObjectAsListObjectToListGuid(object value, string label)
		{
			if (value == null)
			{
				return null;
			}

			var guids = new List<Guid>();
			// A string is an IEnumerable<char>, not an IEnumerable<object>, so a single Guid given
			// as text throws. List items may be Guids, or text in any format that Guid.TryParse
			// reads.
			if (value is IEnumerable<object> items)
			{
				foreach (object item in items)
				{
					if (item is Guid guid || (item is string text && Guid.TryParse(text, out guid)))
					{
						guids.Add(guid);
						continue;
					}

					throw new ServiceSerializationException(string.Format("Parameter '{0}' has an invalid value.  Expecting a collection of Guids.", label));
				}

				return guids;
			}

			throw new ServiceSerializationException(string.Format("Parameter '{0}' has an invalid value.  Expecting a collection of Guids.", label));
		}

		/// <summary>
		/// Gives a list typed by its items: whole numbers become List&lt;int&gt;, dates
		/// List&lt;DateTime&gt;, GUID text List&lt;Guid&gt;, other text List&lt;string&gt;.
		/// </summary>
		public static object ObjectListToTypedList(List<object> items, string label)
		{
			if (items == null || !items.Any())
			{
				return new List<object>();
			}

			// The tests run in this order, and each one needs every item to match. A mix of int
			// and long items still counts as whole numbers.
			if (items.All(item => item is long || item is int))
			{
				return items.Select(item => ObjectAsLongToInt(item, label)).ToList();
			}

			if (items.All(item => item is DateTime))
			{
				return items.Cast<DateTime>().ToList();
			}

			// A list whose text items are all in the hyphenated 36-character 'D' form becomes a
			// list of Guids, so such a list never comes back as strings. Any other text falls
			// through to the string case.
			if (items.All(item => item is Guid || (item is string text && Guid.TryParseExact(text, "D", out _))))
			{
				return items.Select(item => item is Guid guid ? guid : Guid.Parse((string)item)).ToList();
			}

			if (items.All(item => item is string))
			{
				return items.Cast<string>().ToList();
			}

			throw new ServiceSerializationException(string.Format("Parameter '{0}' has an invalid value.  Expecting a collection of values of one type.", label));
		}
	}
}
