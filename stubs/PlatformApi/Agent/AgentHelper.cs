// Stands in for the helper the platform's agent host gives an agent (IAgentHelper).
using System;
using kCura.Data.RowDataGateway;
using Relativity.API;
using Relativity.CustomPages;

namespace PlatformApi
{
    /// <summary>Database contexts are the project's DBContext over the data gateway; services give the RSAPI client.</summary>
    public class AgentHelper : IAgentHelper
    {
        readonly IServicesMgr services = new ServicesMgr();

        /// <summary>-1 is the instance database, any other id that workspace's database.</summary>
        public IDBContext GetDBContext(int caseID) =>
            new DBContext(caseID == -1 ? new Context() : new Context(Context.ConnectionStringFor(Context.WorkspaceDatabase(caseID))));

        public IServicesMgr GetServicesManager() => services;

        public IUrlHelper GetUrlHelper() => throw new NotSupportedException();
        public ILogFactory GetLoggerFactory() => throw new NotSupportedException();
        public string ResourceDBPrepend() => throw new NotSupportedException();
        public string ResourceDBPrepend(IDBContext context) => throw new NotSupportedException();
        public string GetSchemalessResourceDataBasePrepend(IDBContext context) => throw new NotSupportedException();
        public Guid GetGuid(int workspaceID, int artifactID) => throw new NotSupportedException();
        public IAuthenticationMgr GetAuthenticationManager() => throw new NotSupportedException();
        public void Dispose() { }
    }
}
