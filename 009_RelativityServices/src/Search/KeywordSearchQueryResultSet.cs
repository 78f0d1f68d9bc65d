/*
 * Query result set whose items are KeywordSearch objects, adding nothing to its generic base.
 */
using Relativity.Services.Objects.Models;

namespace Relativity.Services.Search
{
	public class KeywordSearchQueryResultSet : QueryResultSet<KeywordSearch>
	{
	}
}
