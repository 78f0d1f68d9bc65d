/*
 * Query result set typed to ResourcePool, adding nothing to its base.
 */
namespace Relativity.Services.ResourcePool
{
	public class ResourcePoolQueryResultSet : QueryResultSet<ResourcePool>
	{
		public ResourcePoolQueryResultSet() : base()
		{
		}
	}
}
