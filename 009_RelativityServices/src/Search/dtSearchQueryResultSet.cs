/*
 * Query result set whose items are dtSearch objects, adding nothing to its generic base.
 */
using Relativity.Services.Objects.Models;

namespace Relativity.Services.Search
{
	public class dtSearchQueryResultSet : QueryResultSet<dtSearch>
	{
	}
}
