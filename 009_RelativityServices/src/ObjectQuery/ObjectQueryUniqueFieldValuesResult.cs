using System.Collections.Generic;

namespace Relativity.Services.ObjectQuery
{
	/// <summary>
	/// Represents the data returned from a query to get unique field values.
	/// </summary>
	public class ObjectQueryUniqueFieldValuesResult
	{
		/// <summary>
		/// Gets or sets the name of the field the unique values belong to.
		/// </summary>
		public string FieldName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the maximum number of unique values was reached.
		/// </summary>
		public bool MaxNumberOfValuesReached { get; set; }

		/// <summary>
		/// Gets or sets the unique values.
		/// </summary>
		public List<string> UniqueValues { get; set; }
	}
}
