/*
 * Tests the deletion-graph MVC pages by building each controller with a fake request and calling
 * its Index action through reflection. The constructor clears and re-creates two workspaces: one
 * has the application installed plus a small evidence tree, and the other has no application.
 * Dispose removes both, so each test starts from the same data. Results are turned into comparable
 * strings before asserting: JSON text for tree data, and the view name for pages. Tests run
 * serially because HttpContext.Current is shared.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Script.Serialization;
using DeletionGraph.Controllers;
using PlatformApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DeletionGraph.Tests
{
    /// <summary>Workspace 4000001 has the application and one evidence tree; 4000002 has no application (so no tabs).</summary>
    public class DeletionGraphTests : IDisposable
    {
        const int Ws = 4000001, NoTabs = 4000002;

        public DeletionGraphTests()
        {
            // Dispose runs first so that workspaces left behind by an interrupted earlier run are
            // removed before they are created again.
            Dispose();
            Installer.CreateWorkspace(Ws, "Deletion graph tests");
            Installer.InstallApplication(Ws, AppSchema.LoadDefault());
            Installer.CreateWorkspace(NoTabs, "No application");
            // Seeds summary 50 with reference EV1, which is the value the tests send as ref. Root
            // node 0 (parent -1) has children 1 "C:" and 4 "a.txt"; 1 holds 2 "Users", and 2 holds
            // the file 3 "Report.DOCX".
            using (var c = Pg.Open(Pg.WorkspaceDatabase(Ws)))
                Pg.Execute(c, "insert into eddsdbo.forensicviewsummary (artifactid, evidencereference, isloadingcomplete) values (50, 'EV1', 1);"
                    + "insert into eddsdbo.forensicviewtree (artifactid, nodeid, parentnodeid, nodename, haschildren, isfolder, evidencereference) values "
                    + "(60, 0, -1, 'EV1', 1, 1, 50), (61, 1, 0, 'C:', 1, 1, 50), (62, 2, 1, 'Users', 1, 1, 50), (63, 3, 2, 'Report.DOCX', 0, 0, 50), (64, 4, 0, 'a.txt', 0, 0, 50)");
        }

        public void Dispose()
        {
            Installer.DeleteWorkspace(Ws);
            Installer.DeleteWorkspace(NoTabs);
        }

        /// <summary>Runs a controller's Index for a request to /DeletionGraph/{controller}/Index?{query}.</summary>
        static ActionResult Get(Controller controller, string query)
        {
            // For example, "TreeNodeController" becomes "TreeNode" in the request path.
            string name = controller.GetType().Name.Replace("Controller", "");
            var context = new HttpContext(new HttpRequest("", "https://localhost/DeletionGraph/" + name + "/Index?" + query, query), new HttpResponse(TextWriter.Null));
            HttpContext.Current = context;
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), new RouteData(), controller);
            // Index is looked up by name and invoked with no arguments, so every action here must
            // read its input from the request.
            return (ActionResult)controller.GetType().GetMethod("Index").Invoke(controller, null);
        }

        /// <summary>The JSON sent; Json() results are serialized as MVC does (outside a request, as the serializer reads the config).</summary>
        static string Json(ActionResult result)
        {
            HttpContext.Current = null;
            // Content results are returned as they are. Any other result must be a JsonResult, or
            // the cast throws.
            return result is ContentResult content ? content.Content : new JavaScriptSerializer().Serialize(((JsonResult)result).Data);
        }

        static string View(ActionResult result) => ((ViewResult)result).ViewName;

        [Fact]
        public void TreeNodeFeedGivesRootChildrenSeveralNodesAndSearchPaths()
        {
            // The folder icon URL is built from the request's own host and application path.
            string q = "AppID=" + Ws + "&ref=EV1", folder = "https://localhost/DeletionGraph/Content/foldericon.png";

            // %23 is "#", the id of the root request. The answer is the root, opened, with its
            // direct children; folders carry the folder icon and children:true.
            string root = Json(Get(new TreeNodeController(), q + "&id=%23"));
            Assert.StartsWith("{\"state\":{\"opened\":true},\"id\":0,\"text\":\"EV1\",\"children\":[{\"id\":1,\"text\":\"C:\",\"icon\":\"" + folder + "\",\"children\":true},{\"id\":4,\"text\":\"a.txt\"", root);
            Assert.Equal("[{\"id\":2,\"text\":\"Users\",\"icon\":\"" + folder + "\",\"children\":true}]", Json(Get(new TreeNodeController(), q + "&id=1")));

            // The comma list yields a key only for nodes that exist: 99 and x give none. Node 2
            // lists its file child, and the leaf node 3 gets an empty list.
            string several = Json(Get(new TreeNodeController(), q + "&ids=2,3,99,x"));
            Assert.Equal("{\"2\":[{\"state\":null,\"id\":3,\"text\":\"Report.DOCX\",\"children\":false,\"icon\":\"https://localhost/DeletionGraph/Content/fileicon.png\"}],\"3\":[]}", several);

            // Matches whatever the letter case of the search text; the answer is the path of folders to open.
            Assert.Equal("[2,1,0]", Json(Get(new TreeNodeController(), q + "&id=%23&str=REPORT")));
            // An evidence reference that has no summary gives the JSON string "Error0" instead of
            // a tree.
            Assert.Equal("\"Error0\"", Json(Get(new TreeNodeController(), "AppID=" + Ws + "&ref=EV9&id=%23")));
        }

        [Fact]
        public void WithoutWorkspaceOrTabEveryPageGivesErrorView()
        {
            // Factories are used so that each request gets a fresh controller, because Get sets
            // ControllerContext on whatever controller it receives.
            foreach (Func<Controller> page in new Func<Controller>[] { () => new HomeController(), () => new FileAccessController(), () => new SplashController(), () => new TreeController(), () => new TreeNodeController() })
            {
                // First request: no AppID at all. Second request: a workspace without the
                // application.
                Assert.Equal("~/Views/ErrorView.cshtml", View(Get(page(), "ref=EV1")));
                Assert.Equal("~/Views/ErrorView.cshtml", View(Get(page(), "AppID=" + NoTabs + "&ref=EV1")));
            }
        }

        [Fact]
        public void LicenceCheckedPagesGiveLicenceErrorToAUserWithAccess()
        {
            // The workspace has the application here, so the page moves on to the licence check
            // and shows the licence error view; TreeNodeController is not in this list.
            foreach (Controller page in new Controller[] { new HomeController(), new FileAccessController(), new SplashController(), new TreeController() })
                Assert.Equal("~/Views/LicenceError.cshtml", View(Get(page, "AppID=" + Ws + "&ref=EV1")));
        }
    }
}
