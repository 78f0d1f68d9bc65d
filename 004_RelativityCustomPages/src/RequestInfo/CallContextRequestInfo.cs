/*
 * Reads the workspace ID that AuthenticationManager stored as a WorkspaceIdFromHeader claim on the
 * current principal.
 */
using System;
using System.Linq;
using Relativity.APIHelper;
using Relativity.Logging;
using System.Security.Claims;

namespace Relativity.CustomPages.RequestInfo
{
    [Serializable]
    class CallContextRequestInfo : IRequestInfoProvider
    {
        [NonSerialized]
        private readonly ILog _logger = Log.Logger.ForContext<CallContextRequestInfo>();

        public int WorkspaceIdFromHeader()
        {
            int workspaceId = 0;
            // A missing claim, duplicate claims or a non-numeric value each throw inside this
            // block and leave the result at 0; a value of "1017" returns 1017.
            try
            {
                var claim = ClaimsPrincipal.Current.Claims.SingleOrDefault(x => x.Type.Equals("WorkspaceIdFromHeader"));
                var workspaceIdStr = claim.Value;
                _logger.LogVerbose("WorkspaceId \"{value}\" presented in claim", workspaceIdStr);
                workspaceId = Int32.Parse(workspaceIdStr);
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "WorkspaceID request failed");
            }
            return workspaceId;
        }
    }
}
