/*
 * Query result set whose items are DataGridSearch objects, adding nothing to its generic base.
 */
using Relativity.Services.Objects.Models;

namespace Relativity.Services.Search
{
	public class DataGridSearchQueryResultSet : QueryResultSet<DataGridSearch>
	{
	}
}
