// Stands in for the helper the platform gives event handlers and mass-operation handlers.
using Relativity.API;

namespace kCura.EventHandler
{
    public class Helper
    {
        public enum RunTargets { Instance }

        private readonly int _activeCaseID;
        private readonly IServicesMgr _servicesMgr;

        /// <param name="activeCaseID">The workspace the handler runs in.</param>
        public Helper(int activeCaseID, IServicesMgr servicesMgr)
        {
            _activeCaseID = activeCaseID;
            _servicesMgr = servicesMgr;
        }

        public int GetActiveCaseID() => _activeCaseID;

        public IServicesMgr GetServicesManager() => _servicesMgr;

        public IDBContext GetDBContext(int caseID) => null; // TODO: data gateway context
    }
}
