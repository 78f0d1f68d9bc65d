using System.Collections.Generic;
using Relativity.Services.Field;

namespace Relativity.Services.Objects.Models
{
	/// <summary>
	/// Object query that adds field selection and execution context to the base query.
	/// </summary>
	public class Query : Services.Query
	{
		public Query()
		{
			// Sets RelationalField to null explicitly so that no relational expansion applies
			// unless a caller assigns one.
			RelationalField = null;
		}

		/// <summary>
		/// A collection of desired results to return from the query. Only the specified fields will be returned from the query.
		/// </summary>
		public IEnumerable<FieldRef> Fields { get; set; }

		/// <summary>
		/// Set to true when specifying a query that is AD HOC, such as something being postd from a client such as Reveal.
		/// This flag is used to bypass certain security checks such as ensuring that the specified fields belong to a saved search.
		/// </summary>
		public bool? IsAdhocQuery { get; set; }

		/// <summary>
		/// Set to true if text fields should be truncated to a fixed length.
		/// </summary>
		public bool? TruncateTextFields { get; set; }

		/// <summary>
		/// Set to true to convert numeric field values to a string.
		/// For example, if you expect an integer, and get a "0", you can parse it back into an int.
		/// </summary>
		public bool? ConvertNumberFieldValuesToString { get; set; }

		/// <summary>
		/// Gets or sets value to indicate wheter query should include display value of popup field.
		/// </summary>
		public bool? IncludeDisplayText { get; set; }

		/// <summary>
		/// Executing saved search ID
		/// </summary>
		public int? ExecutingSavedSearchID { get; set; }

		/// <summary>
		/// Gets or sets executing view ID
		/// </summary>
		public int? ExecutingViewID { get; set; }

		/// <summary>
		/// Gets or sets active artifact ID
		/// </summary>
		public int? ActiveArtifactID { get; set; }
	}
}
