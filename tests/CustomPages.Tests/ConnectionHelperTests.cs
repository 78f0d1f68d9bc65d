/*
 * Tests how the custom-page connection helper builds its workspace id, database contexts, CSRF
 * manager and service proxies from the current web request and the thread's claims principal. Each
 * test first calls Requests.Start to install a fake HttpContext and principal, because the helper
 * reads both from ambient state. For that reason test parallelization is turned off. A class
 * fixture creates the test workspace before the tests run and deletes it afterwards.
 * CSRFManagerTests checks how the CSRF cookie is compared with the header value, and which numeric
 * flags appear in the failure message.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Security.Claims;
using System.Threading;
using System.Web;
using kCura.Data.RowDataGateway;
using Relativity.API;
using Relativity.CustomPages;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CustomPages.Tests
{
	/// <summary>
	/// Echo contract: the test asks the services manager for a proxy of this interface and reads
	/// back the identity that reached it.
	/// </summary>
	public interface IEchoService : IDisposable
	{
		ExecutionIdentity Identity { get; }
	}

	public class EchoService : IEchoService
	{
		public EchoService(ExecutionIdentity identity) { Identity = identity; }
		public ExecutionIdentity Identity { get; }
		public void Dispose() { }
	}

	/// <summary>
	/// xUnit creates this once for ConnectionHelperTests, so the workspace exists for every test in
	/// that class and is deleted when the class finishes.
	/// </summary>
	public class WorkspaceFixture : IDisposable
	{
		public const int Workspace = 1000010;
		public WorkspaceFixture() { Context.CreateWorkspace(Workspace, "CustomPages tests"); }
		public void Dispose() { Context.DeleteWorkspace(Workspace); }
	}

	internal static class Requests
	{
		/// <summary>Makes the current request: its query string and the principal sign-in left on the thread.</summary>
		public static HttpContext Start(string query, string authenticationType, params Claim[] claims)
		{
			// HttpContext.Current is replaced whole, so cookies set by an earlier test do not
			// carry over. The query string goes both into the URL and into the separate argument
			// that HttpRequest takes.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/page?" + query, query), new HttpResponse(TextWriter.Null));
			// The identity's authentication type comes from the argument, and the tests pass
			// "Cookies" or "Bearer" to steer the helper.
			Thread.CurrentPrincipal = new ClaimsPrincipal(new ClaimsIdentity(claims, authenticationType));
			return HttpContext.Current;
		}
	}

	public class ConnectionHelperTests : IClassFixture<WorkspaceFixture>
	{
		private const int Workspace = WorkspaceFixture.Workspace;

		[Fact]
		public void CookieRequest_HelperServesThePagesWorkspace()
		{
			// With no AppID in the query, the helper reports -1 as the active case id.
			Requests.Start("", "Cookies");
			Assert.Equal(-1, ConnectionHelper.Helper().GetActiveCaseID());

			Requests.Start("AppID=" + Workspace, "Cookies");
			ICPHelper helper = ConnectionHelper.Helper();
			// A workspace id gives a context on the "edds" + id database, while -1 gives the
			// master database.
			IDBContext db = helper.GetDBContext(helper.GetActiveCaseID());
			Assert.Equal("edds" + Workspace, db.Database);
			Assert.True(helper.GetDBContext(-1).IsMasterDatabase);
			Assert.IsType<CSRFManager>(helper.GetCSRFManager());
			Assert.Equal(ExecutionIdentity.System, helper.GetServicesManager().CreateProxy<IEchoService>(ExecutionIdentity.System).Identity);
		}

		[Fact]
		public void BearerRequest_SkipsCsrfAndTakesWorkspaceAndUserFromHeader()
		{
			// Links user 9 to workspace user 77 in the test workspace, so the helper built for
			// this bearer request reports 77 as its user id.
			new Context().ExecuteNonQuerySQLStatement("INSERT INTO eddsdbo.UserCaseUser VALUES (@ws, 9, 77)", new[] { new SqlParameter("@ws", Workspace) });
			Requests.Start("", "Bearer", new Claim("UserArtifactID", "9"), new Claim("WorkspaceIdFromHeader", Workspace.ToString()));

			ICPHelper helper = ConnectionHelper.Helper();
			Assert.Equal(Workspace, helper.GetActiveCaseID());
			// Must return without throwing, even though this request carries no CSRF cookie or
			// header.
			helper.GetCSRFManager().CheckCSRF();
			Assert.Equal(77, ConnectionHelper.GetWorkspaceUserIdHelper(true, "Bearer").GetUserArtifactId());
			// With the bearer toggle off, bearer requests are checked like cookie requests.
			Assert.IsType<CSRFManager>(ConnectionHelper.GetCSRFManager(false, "Bearer"));
		}
	}

	public class CSRFManagerTests
	{
		/// <summary>
		/// Matching cookie and header give no error. No cookie and no header give 3. A header that
		/// differs only in letter case gives 4, so the comparison is case-sensitive.
		/// </summary>
		[Theory]
		[InlineData("tok", "tok", 0)]
		[InlineData("", null, 3)]
		[InlineData("tok", "TOK", 4)]
		public void Check_FailsWithFlagsOfWhatIsMissingOrDifferent(string cookie, string header, int flags)
		{
			HttpContext.Current = null;
			var holder = new HttpCookie("CSRFHolder", cookie);
			HttpContext context = Requests.Start("", "Cookies");
			// An empty cookie value in the data means the cookie is left off the request entirely.
			if (cookie != "")
			{
				context.Request.Cookies.Add(holder);
			}
			var manager = new CSRFManager();
			// A null header calls CheckCSRF on a request that has no header. Otherwise the value
			// is passed straight to CheckAgainstCSRF.
			Action check = header == null ? (Action)manager.CheckCSRF : () => manager.CheckAgainstCSRF(header);

			if (flags == 0)
			{
				check();
			}
			else
			{
				// ThrowsAny accepts any exception type, so only the message with its flags is
				// checked.
				Assert.Equal("Security Check Failure: " + flags, Assert.ThrowsAny<Exception>(check).Message);
			}
		}
	}
}
