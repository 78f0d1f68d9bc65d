/*
 * Resolves the workspace-level user artifact ID for bearer-authenticated requests, using the
 * workspace ID carried in the request's claims. The constructor captures that workspace ID and
 * whether the current principal is a preview user. GetUserArtifactId then either returns the
 * principal's own ID for workspace -1 or looks up the matching case user in UserCaseUser.
 */
using Relativity.APIHelper;
using Relativity.Authentication.Extensions;
using Relativity.Authentication.Utility;
using Relativity.Logging;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Claims;
using kCura.Data.RowDataGateway;

namespace Relativity.CustomPages.Authentication
{
    [Serializable]
    internal class RequestHeaderWorkspaceUserIdHelper : WorkspaceUserIdHelper.IWorkspaceUserIdHelper
    {
        /// <summary>
        /// The {0} slot receives one of two fixed column names, never request data; the workspace
        /// and user IDs go in as SQL parameters.
        /// </summary>
        private const string _USER_CASE_USER_QUERY_TEMPLATE = @"SELECT UCU.CaseUserArtifactID
                                                                FROM edds.eddsdbo.[UserCaseUser] UCU WITH(NOLOCK) 
                                                                WHERE UCU.CaseArtifactID = @WorkspaceId and UCU.{0} = @UserId";
        private readonly int _workspaceIdHeaderValue;
        /// <summary>
        /// True when the principal carries a non-zero preview user ID claim; it selects both the ID
        /// returned for workspace -1 and the column matched in the lookup.
        /// </summary>
        private readonly bool _isPreviewUser;
        [NonSerialized]
        private readonly ILog _logger = Log.Logger.ForContext<RequestHeaderWorkspaceUserIdHelper>();

        /// <summary>
        /// Reads the current principal at construction, so the instance reflects the request it was
        /// created on.
        /// </summary>
        public RequestHeaderWorkspaceUserIdHelper(IRequestInfoProvider requestInfoProvider)
        {
            _workspaceIdHeaderValue = requestInfoProvider.WorkspaceIdFromHeader();
            _isPreviewUser = ClaimsLookUp.PreviewUserID(ClaimsPrincipal.Current.Claims) != 0;
        }

        public int GetUserArtifactId()
        {
            var context = new Context();
            int userArtifactId = 0;
            int adminLevelUserId = ClaimsLookUp.UserArtifactID(ClaimsPrincipal.Current.Claims);

            string userQuery = string.Format(_USER_CASE_USER_QUERY_TEMPLATE, _isPreviewUser ? "[PreviewUserID]" : "[UserArtifactID]");

            List<SqlParameter> userQueryParams = new List<SqlParameter>()
            {
                new SqlParameter("@WorkspaceId", System.Data.SqlDbType.Int){Value = _workspaceIdHeaderValue},
                new SqlParameter("@UserId", System.Data.SqlDbType.Int){Value = adminLevelUserId}
            };
            
            // Workspace -1 needs no query; the claim's own ID is returned directly.
            if (_workspaceIdHeaderValue == -1)
            {
                userArtifactId = _isPreviewUser ? ClaimsLookUp.PreviewUserID(ClaimsPrincipal.Current.Claims) : ClaimsLookUp.UserArtifactID(ClaimsPrincipal.Current.Claims);
                _logger.LogDebug("workspace id is EDDS: returning the {UserType} id: {UserId}", _isPreviewUser ? "preview user" : "user", userArtifactId);
            }
            else
            {
                _logger.LogDebug("workspace id is not EDDS: looking up {UserType} id; lookup parameters: {AdminLevelUserId}, {WorkspaceId}",
                    adminLevelUserId,
                    _workspaceIdHeaderValue);
                userArtifactId = context.ExecuteSqlStatementAsScalar<int>(userQuery, userQueryParams);
            }

            // Zero is only logged, not thrown; callers receive 0 and must treat it as no match.
            if (userArtifactId == 0)
            {
                _logger.LogWarning("No corresponding user id was found for {AdminLevelUserId} and {WorkspaceIdHeaderValue}", adminLevelUserId, _workspaceIdHeaderValue);
            }

            return userArtifactId;
        }
    }
}
