/*
 * A QueryResultSet specialized to Permission items that adds no members of its own.
 */
using Relativity.Kepler.Services;

namespace Relativity.Services.Permission
{
    public class PermissionQueryResultSet : QueryResultSet<Permission>
    {
        public PermissionQueryResultSet()
            : base()
        {
        }
    }
}
