namespace Relativity.Services.Serialization
{
	using System;

	/// <summary>
	/// Defines helper methods that deserializes and validates Dates from either a ServiceProxy or Path Service call.
	/// </summary>
	public interface IDateHelper
	{
		/// <summary>
		/// Deserializes a date object into a Datetime object.
		/// </summary>
		/// <param name="dateObject">A date object.</param>
		/// <returns>A deserialized date.</returns>
		DateTime DeserializeDate(object dateObject);

		/// <summary>
		/// Determines whether a date object is a valid date or not.
		/// </summary>
		/// <param name="dateObject">A date object.</param>
		/// <returns>True if the given object is a valid date; otherwise, false.</returns>
		bool IsValidDate(object dateObject);
	}
}
