using System;
using System.Web;
using Relativity.API;
using Relativity.APIHelper;

namespace Relativity.CustomPages
{
	/// <summary>
	/// The helper ConnectionHelper.Helper() builds for one request: its workspace, databases and services.
	/// </summary>
	public class CustomPageHelper : ICPHelper
	{
		/// <summary>
		/// The platform opens a custom page with the workspace in this query string key.
		/// </summary>
		private const string _WORKSPACE_QUERY_KEY = "AppID";

		private readonly ICSRFManager _csrfManager;
		private readonly WorkspaceUserIdHelper.IWorkspaceUserIdHelper _workspaceUserIdHelper;
		private readonly IRequestInfoProvider _requestInfoProvider;

		public CustomPageHelper(ICSRFManager csrfManager, WorkspaceUserIdHelper.IWorkspaceUserIdHelper workspaceUserIdHelper, IRequestInfoProvider requestInfoProvider)
		{
			_csrfManager = csrfManager;
			_workspaceUserIdHelper = workspaceUserIdHelper;
			_requestInfoProvider = requestInfoProvider;
		}

		/// <summary>
		/// The workspace of the page's AppID query string, else of a bearer request's WorkspaceId header, else -1.
		/// </summary>
		public int GetActiveCaseID()
		{
			int workspaceId;
			HttpContext httpContext = HttpContext.Current;
			if (httpContext != null && int.TryParse(httpContext.Request.QueryString[_WORKSPACE_QUERY_KEY], out workspaceId))
			{
				return workspaceId;
			}
			workspaceId = _requestInfoProvider.WorkspaceIdFromHeader();
			return workspaceId == 0 ? -1 : workspaceId;
		}

		/// <summary>
		/// -1 gives the instance database, any other id that workspace's database.
		/// </summary>
		public IDBContext GetDBContext(int caseID)
		{
			return caseID == -1 ? ConnectionHelper.MasterDBConnection() : ConnectionHelper.DBConnection(caseID);
		}

		public IServicesMgr GetServicesManager()
		{
			return new ServicesMgr();
		}

		public ILogFactory GetLoggerFactory()
		{
			return new LogFactory();
		}

		public ICSRFManager GetCSRFManager()
		{
			return _csrfManager;
		}

		public IUrlHelper GetUrlHelper()
		{
			throw new NotSupportedException("Custom pages here have no URL helper.");
		}

		public IAuthenticationMgr GetAuthenticationManager()
		{
			throw new NotSupportedException("Custom pages here have no authentication manager.");
		}

		public string ResourceDBPrepend()
		{
			throw new NotSupportedException("Custom pages here have no resource database.");
		}

		public string ResourceDBPrepend(IDBContext context)
		{
			throw new NotSupportedException("Custom pages here have no resource database.");
		}

		public string GetSchemalessResourceDataBasePrepend(IDBContext context)
		{
			throw new NotSupportedException("Custom pages here have no resource database.");
		}

		public Guid GetGuid(int workspaceID, int artifactID)
		{
			throw new NotSupportedException("Read artifact guids through the object manager.");
		}

		public void Dispose()
		{
		}
	}
}
