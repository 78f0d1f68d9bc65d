/*
 * Wraps a list of DynamicReviewQueue items. The list stays null until it is assigned.
 */
using System.Collections.Generic;
using Relativity.Services.DataContracts.DTOs.ItemListView;

namespace Relativity.Services.DataContracts.DTOs.Results
{
	public class DynamicReviewQueueResultSet
	{
		public List<DynamicReviewQueue> DynamicReviewQueues { get; set; }
	}
}
