/*
 * Closes the generic query result set over Matter without adding members.
 */
namespace Relativity.Services.Matter
{
	public class MatterQueryResultSet : QueryResultSet<Matter>
	{
		
	}
}
