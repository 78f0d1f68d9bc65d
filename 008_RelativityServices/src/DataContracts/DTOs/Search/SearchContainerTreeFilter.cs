/*
 * Filter values for a search container tree; the ids and dates are nullable, so each of those
 * criteria can be left without a value, and the text filters can be left null.
 */
using System;

namespace Relativity.Services.DataContracts.DTOs.Search
{
	public class SearchContainerTreeFilter
	{
		public string SearchText { get; set; }

		public int? CreatedById { get; set; }

		public int? OwnerId { get; set; }

		public DateTime? CreatedFrom { get; set; }

		public int? LastModifiedById { get; set; }

		public DateTime? LastModifiedFrom { get; set; }

		public string Keywords { get; set; }


		public string Notes { get; set; }
	}
}
