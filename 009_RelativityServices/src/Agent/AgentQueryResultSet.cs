/*
 * Query result set typed to Agent, adding nothing to its base.
 */
namespace Relativity.Services.Agent
{
	public class AgentQueryResultSet : QueryResultSet<Agent>
	{
		public AgentQueryResultSet() : base()
		{
		}
	}
}
