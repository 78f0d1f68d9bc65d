/*
 * Turns loosely typed values into DateTime, passing boxed DateTime values through and parsing any
 * other value's text, with IsValidDate checking that parse first.
 */
using System;
using System.Globalization;

namespace Relativity.Services.Serialization
{
	using System;
	using System.Globalization;

	public class DateHelper : IDateHelper
	{
		DateTime IDateHelper.DeserializeDate(object dateObject)
		{
			var date = dateObject as DateTime?;

			if (!date.HasValue && dateObject != null)
			{
				// A null provider means the current culture is used, and AssumeLocal treats text
				// without zone information as local time.
				date = DateTime.Parse(dateObject.ToString(), null, DateTimeStyles.AssumeLocal);
			}

			return date.Value;
		}

		bool IDateHelper.IsValidDate(object dateObject)
		{
			var valid = false;

			if (dateObject is DateTime? || dateObject == null)
			{
				valid = true;
			}
			else
			{
				valid = DateTime.TryParse(dateObject.ToString(), out _);
			}

			return valid;
		}
	}
}
