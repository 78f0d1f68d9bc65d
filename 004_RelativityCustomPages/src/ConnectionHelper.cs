/*
 * Builds the helper handed to custom pages and keeps older static database and token entry points.
 * Helper reads the bearer-support toggle and the current principal's authentication type.
 * GetCSRFManager and GetWorkspaceUserIdHelper both apply the same test: toggle on plus bearer type
 * selects the no-op CSRF manager and the header-based user ID helper, and anything else selects
 * the cookie-based pair. GetAuthenticationToken writes a new token row for the session's user.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Data.SqlClient;
using System.Web;
using Relativity.API;
using Relativity.APIHelper;
using Relativity.Authentication.Extensions;
using Relativity.CustomPages.Authentication;
using Relativity.CustomPages.Exceptions;
using Relativity.CustomPages.RequestInfo;
using Relativity.CustomPages.Toggles;
using Relativity.Logging;
using Relativity.Toggles;

/*
	Abstracting away how to get connections is essential to the testability of custom pages
	Without mocking the DB or having increasingly complicated DB queries, testing is almost totally impossible
*/
namespace Relativity.CustomPages
{
	// note: Do not add any members to this class that would create connections or SDK clients, there is no need
	public sealed class ConnectionHelper
	{
		private static readonly ILog _logger = Log.Logger.ForContext<ConnectionHelper>();

		private const string _CSRF_MANAGER_TYPE_MESSAGE = "{AuthType} authentication detected; using {CSRFManagerType} CSRF validator";

		private const string _WORKSPACE_USER_ID_HELPER_TYPE_MESSAGE = "{AuthType} authentication detected; using {WorkspaceUserIdHelper} workspace user ID helper";

		public static ICPHelper Helper()
		{
			bool customPageBearerSupportToggle = ToggleProvider.Current.IsEnabled<CustomPageBearerTokenSupportToggle>();
			// Read from the principal that AuthenticationManager installed, so this must run after
			// the request module has handled the request.
			string authenticationType = ClaimsPrincipal.Current.Identity.AuthenticationType;

			ICSRFManager csrfManager = GetCSRFManager(customPageBearerSupportToggle, authenticationType);
			WorkspaceUserIdHelper.IWorkspaceUserIdHelper workspaceUserIdHelper = GetWorkspaceUserIdHelper(customPageBearerSupportToggle, authenticationType);
			IRequestInfoProvider requestInfoProvider = new CallContextRequestInfo();
			return new CustomPageHelper(csrfManager, workspaceUserIdHelper, requestInfoProvider);
		}

		internal static ICSRFManager GetCSRFManager(bool isToggleEnabled, string authenticationType)
		{
			ICSRFManager csrfManager;
			
			// Both conditions are needed: with the toggle off even bearer requests get the
			// cookie-checking CSRFManager.
			if (isToggleEnabled && authenticationType.Equals(RelativityBearerTokenAuthentication.AuthenticationType))
			{
				_logger.LogDebug(_CSRF_MANAGER_TYPE_MESSAGE, "Bearer", "always true");
				csrfManager = new AlwaysValidCSRFManager();
			}
			else
			{
				_logger.LogDebug(_CSRF_MANAGER_TYPE_MESSAGE, "Cookies", "normal");
				csrfManager = new CSRFManager();
			}
			
			return csrfManager;
		}

		internal static WorkspaceUserIdHelper.IWorkspaceUserIdHelper GetWorkspaceUserIdHelper(bool isToggleEnabled, string authenticationType)
		{
			WorkspaceUserIdHelper.IWorkspaceUserIdHelper workspaceUserIdHelper;
			
			// Same test as GetCSRFManager, so the CSRF manager and the user ID helper always come
			// from the same pair.
			if (isToggleEnabled && authenticationType.Equals(RelativityBearerTokenAuthentication.AuthenticationType))
			{
				_logger.LogDebug(_WORKSPACE_USER_ID_HELPER_TYPE_MESSAGE, "Bearer", "header-based");
				workspaceUserIdHelper = new RequestHeaderWorkspaceUserIdHelper(new CallContextRequestInfo());
			}
			else
			{
				_logger.LogDebug(_WORKSPACE_USER_ID_HELPER_TYPE_MESSAGE, "Cookies", "cookie-based");
				workspaceUserIdHelper = new WorkspaceUserIdHelper.AuthenticationIdWorkspaceUserIdHelper();
			}
			
			return workspaceUserIdHelper;
		}

		[Obsolete("DBConnection is deprecated, use Helper.GetDBContext instead.")]
		public static IDBContext DBConnection(int workspaceID)
		{
			// get app instance
			string appLocation = AppCache.Instance.AppLocation(workspaceID);
			// Workspace -1 maps to the database named plain EDDS, and any other ID is appended, so
			// 1017 gives EDDS1017. The server name comes from AppCache's lookup of the workspace's
			// resource server.
			string appArtifactIDstr = workspaceID == -1 ? string.Empty : workspaceID.ToString();

			// Workspace DB name in instance
			string workspaceDBName = string.Format("EDDS{0}", appArtifactIDstr);

			// Connect to right DB for app
			return new DBContext(new kCura.Data.RowDataGateway.Context(string.Format(kCura.Data.RowDataGateway.Config.ConnectionFormatString, appLocation, workspaceDBName)));
		}

		[Obsolete("MasterDBConnection is deprecated, use Helper.GetDBContext instead.")]
		public static IDBContext MasterDBConnection()
		{
			// Create the real connection with the default connection string
			return new DBContext(new kCura.Data.RowDataGateway.Context());
		}

		#region "Authentication Token"
		[Obsolete("GetAuthenticationToken is deprecated, use Helper.AuthenticationMgr.GetAuthenticationToken instead.")]
		public static string GetAuthenticationToken()
		{
			IDBContext context = MasterDBConnection();
			string sessionId = HttpContext.Current.Session.SessionID;

			return GetAuthenticationToken(context, sessionId);
		}
		/// <summary>
		/// Returns the plain GUID to the caller but stores only its SHA-1 hex hash; the session ID
		/// is hashed the same way before it is compared with UserStatus.SessionToken.
		/// </summary>
		internal static string GetAuthenticationToken(IDBContext masterDBConnection, string sessionId)
		{
			string generatedToken = Guid.NewGuid().ToString();
			List<SqlParameter> parameters = new List<SqlParameter>
			{
				new SqlParameter("@userAuthGuid", Crypto.GetHashStringFromString(generatedToken, System.Text.Encoding.Unicode)),
				new SqlParameter("@sessionId", Crypto.GetHashStringFromString(sessionId, System.Text.Encoding.Unicode))
			};

			// The insert runs only when the session maps to a user, so an unknown session affects
			// zero rows.
			string queryString = string.Join(Environment.NewLine,
				"DECLARE @userId INT SET @userId = (SELECT TOP 1 [UserID] FROM [UserStatus] WITH (NOLOCK) WHERE [SessionToken] = @sessionId)", // UserStatus contains session to userID mapping
				"DECLARE @expirationDate DATETIME = GETUTCDATE()",
				"IF @userId IS NOT NULL",
				"BEGIN",
				"INSERT INTO [AuthenticationToken] ([Token], [UserID], [CreatedOn], [Type]) VALUES (@userAuthGuid, @userId, @expirationDate, 'RSapiToken')",
				"END");

			masterDBConnection.BeginTransaction();
			try
			{
				// Zero rows means no user for the session. The AccessDeniedException thrown here
				// is caught below, rolled back and rethrown wrapped in a generic Exception, so
				// callers see it only as the inner exception.
				if (masterDBConnection.ExecuteNonQuerySQLStatement(queryString, parameters) <= 0)
				{
					throw new AccessDeniedException();
				}
				masterDBConnection.CommitTransaction();
			}
			catch (Exception exception)
			{
				masterDBConnection.RollbackTransaction();
				throw new Exception("Failure to generate and insert authentication token into database", exception);
			}
			finally
			{
				// Release happens on every path, including after a rollback.
				masterDBConnection.ReleaseConnection();
			}

			return generatedToken;
		}
		#endregion
	}
}
