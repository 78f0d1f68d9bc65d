/*
 * Query result set whose items are SearchContainer objects, adding nothing to its generic base.
 */
using Relativity.Services.Objects.Models;

namespace Relativity.Services.Search
{
	public class SearchContainerQueryResultSet : QueryResultSet<SearchContainer>
	{
	}
}
