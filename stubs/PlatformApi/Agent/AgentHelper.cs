// Stands in for the helper the platform's agent host gives an agent (IAgentHelper) and its services manager.
using System;
using kCura.Data.RowDataGateway;
using kCura.Relativity.Client;
using Relativity.API;
using Relativity.CustomPages;

namespace PlatformApi
{
    /// <summary>Database contexts are the project's DBContext over the data gateway; services give the RSAPI client.</summary>
    public class AgentHelper : IAgentHelper
    {
        readonly ServicesManager services = new ServicesManager();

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

    /// <summary>Gives the RSAPI client, the one service the agent and handlers ask for.</summary>
    public class ServicesManager : IServicesMgr
    {
        public T CreateProxy<T>(ExecutionIdentity ident) where T : IDisposable
        {
            if (typeof(T) != typeof(IRSAPIClient))
                throw new NotSupportedException("No service implements " + typeof(T).FullName);
            return (T)(object)new RSAPIClient(ident);
        }

        public Uri GetServicesURL() => throw new NotSupportedException();
        public Uri GetRESTServiceUrl() => throw new NotSupportedException();
    }
}
