// Stands in for the helper the platform gives event handlers and mass-operation handlers.
using PlatformApi;
using Relativity.API;

namespace kCura.EventHandler
{
    /// <summary>Database contexts and services are the agent helper's; the active case is the workspace the handler runs in.</summary>
    public class Helper
    {
        public enum RunTargets { Instance, Workspace }

        private readonly int _activeCaseID;
        private readonly AgentHelper _platform = new AgentHelper();

        public Helper(int activeCaseID)
        {
            _activeCaseID = activeCaseID;
        }

        public int GetActiveCaseID() => _activeCaseID;

        public IServicesMgr GetServicesManager() => _platform.GetServicesManager();

        public IDBContext GetDBContext(int caseID) => _platform.GetDBContext(caseID);
    }
}
