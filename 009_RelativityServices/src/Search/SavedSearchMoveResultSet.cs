/*
 * Move result for saved searches that overrides TotalOperations as a plain settable auto-property.
 */
using Relativity.Services.Result;

namespace Relativity.Services.Search
{
	public class SavedSearchMoveResultSet : MassProcessResultSetBase
	{
		public override int TotalOperations { get; set; }
	}
}
