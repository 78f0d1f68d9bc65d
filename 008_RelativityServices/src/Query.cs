/*
 * A mutable holder for a query: a condition string, a sort list and optional settings such as a
 * relational field, row condition, sampling and rank order; it performs no validation or execution
 * itself.
 */
using Relativity.Services.DataContracts.DTOs.Support;
using Relativity.Services.Field;
using Relativity.Services.Search;
using System.Collections.Generic;

namespace Relativity.Services
{
	/// <summary>
	/// Describes a query by its condition, sort order and related options.
	/// </summary>
	public class Query
	{
		public Query(string condition, List<Sort> sorts)
		{
			this.Condition = condition;
			this.Sorts = sorts;
		}

		public Query(string condition, List<Sort> sorts, FieldRef relationalField)
			: this(condition, sorts)
		{
			this.RelationalField = relationalField;
		}

		/// <summary>
		/// Chains through the three-argument constructor, so a default query has a null condition,
		/// an empty sort list and a new FieldRef rather than nulls.
		/// </summary>
		public Query()
			: this(null, new List<Sort>(), new FieldRef())
		{
		}

		public string Condition { get; set; }

		public List<Sort> Sorts { get; set; }

		public FieldRef RelationalField { get; set; }

		public string RowCondition { get; set; }

		public SearchProviderCondition SearchProviderCondition { get; set; }

		public int? ExecutingSavedSearchId { get; set; }

		public SampleParameters SampleParameters { get; set; }

		public bool? IncludeIdWindow { get; set; }

		public string RankSortOrder { get; set; }

		public string QueryHint { get; set; }
	}
}
