/*
 * Move result for search containers that overrides TotalOperations as a plain settable
 * auto-property.
 */
using Relativity.Services.Result;

namespace Relativity.Services.Search
{
	public class SearchContainerMoveResultSet : MassProcessResultSetBase
	{
		public override int TotalOperations { get; set; }
	}
}
