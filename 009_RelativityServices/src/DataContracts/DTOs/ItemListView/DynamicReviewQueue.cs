/*
 * Plain record that ties a view id and a queue source id to an enabled flag.
 */
namespace Relativity.Services.DataContracts.DTOs.ItemListView
{
	public class DynamicReviewQueue
	{
		public int AssociatedViewID { get; set; }

		public int QueueSourceIdentifier { get; set; }

		public bool Enabled { get; set; }
	}
}
