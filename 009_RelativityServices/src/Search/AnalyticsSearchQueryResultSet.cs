/*
 * Query result set whose items are AnalyticsSearch objects, adding nothing to its generic base.
 */
using Relativity.Services.Objects.Models;

namespace Relativity.Services.Search
{
	public class AnalyticsSearchQueryResultSet : QueryResultSet<AnalyticsSearch>
	{
	}
}
