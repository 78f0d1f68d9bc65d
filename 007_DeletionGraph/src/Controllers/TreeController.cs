/*
 * Serves a tree page for the active case. It runs the same case and tab permission gate as the
 * splash page, then a licence check. It then reads the evidence items whose loading is complete
 * from the case database and gives them to the view as a dictionary from reference to label. The
 * optional ref query value picks which item to show, and the tree is shown only when that value is
 * a key in the loaded dictionary. Errors after the gate are reported through ViewBag.Error rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Relativity;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Relativity.CustomPages;
using System.ComponentModel.DataAnnotations;

using Relativity.API;
using System.Data.SqlClient;

namespace DeletionGraph.Controllers
{
    public class TreeController : Controller
    {
        public ActionResult Index()
        {
            
            // SECURITY CHECK
            try
            {
                int caseId = Relativity.CustomPages.ConnectionHelper.Helper().GetActiveCaseID();

                if (caseId == -1)
                {
                    throw new UnauthorizedAccessException();
                }

                // REQUIRE PERMISSION ON ACTIVE CASE: VIEW OBJECTS, VIEW TAB, OR VIEW CHOICE
                Guid tabGuid = new Guid("C632E2F0-C6FB-495B-ADB4-0A405D6C105B");
                bool hasAccess = UserAccess.DoesUserHaveAccessToRdoByType(Relativity.CustomPages.ConnectionHelper.Helper().GetServicesManager(), ExecutionIdentity.CurrentUser, caseId, tabGuid, "Tab");

                if (!hasAccess)
                {
                    throw new UnauthorizedAccessException("You do not have permission to view this page");
                }
            }
            catch (Exception ex)
            {
                return View("~/Views/ErrorView.cshtml");
            }
            
            
            
            // Unlike the splash page, the licence check is passed null rather than a fetched
            // response, and no licence info is put in ViewBag.
            if (!AFVLic.ValidateLicence(null))
            {
                return View("~/Views/LicenceError.cshtml");
            }
            

            // LOAD EVIDENCE ITEMS LIST
            ViewBag.Error = "";

            string evRef = "";

            // Swapping the /Tree/ path segment for /TreeNode/ keeps the query string, so
            // .../Tree/Index?ref=X becomes .../TreeNode/Index?ref=X for the view to use.
            string url = Request.Url.ToString().Replace("/Tree/", "/TreeNode/");

            ViewBag.url = url;

            try
            {
                evRef = Request.QueryString["ref"];
            }
            catch { }

            Dictionary<string, string> EvidenceItems = new Dictionary<string, string>();


            try
            {
                Relativity.API.IDBContext eddsdbContext = Relativity.CustomPages.ConnectionHelper.Helper().GetDBContext(Relativity.CustomPages.ConnectionHelper.Helper().GetActiveCaseID());

                // Each label joins the reference with the upper-cased last name and the first
                // name, e.g. REF1 (LAST, First). isnull puts a space in place of any missing part,
                // so the concatenation never becomes NULL.
                DataTable dtAllEvRefs = eddsdbContext.ExecuteSqlStatementAsDataTable(@"select evidencereference, isnull(EvidenceReference,' ') + ' ('+upper(isnull(CustodianLastName,' '))+', '+isnull(CustodianFirstName,' ')+')' as friendly from eddsdbo.ForensicViewSummary where isnull(isLoadingComplete,0) = 1");

                

                foreach (DataRow dr in dtAllEvRefs.Rows)
                {
                    // Indexer assignment means a repeated reference overwrites the earlier label
                    // instead of throwing.
                    EvidenceItems[dr.Field<string>("evidencereference")] = dr.Field<string>("friendly");
                }
                
                
            }
            catch (Exception ex) {
                ViewBag.evref = "";
                ViewBag.EvidenceItems = new Dictionary<string, string>();
                ViewBag.ShowTree = false;
                ViewBag.Error = "Error loading evidence items: " + ex.Message;

                return View();
            }

            
            ViewBag.EvidenceItems = EvidenceItems;
            
            if (evRef == null || evRef == "")
            {
                // NO ITEM SELECTED SO THIS PAGE JUST LISTS THE OPTION ON THE SELECT BOX
                ViewBag.evref = "";
                ViewBag.ShowTree = false;
                return View();
            } else
            {
                try
                {
                    // Membership in the dictionary of completed items is the only check on the ref
                    // value. An unknown or not-yet-loaded reference leaves ShowTree false and sets
                    // an error message.
                    if (!EvidenceItems.ContainsKey(evRef))
                    {
                        ViewBag.ShowTree = false;
                        ViewBag.url = url;
                        ViewBag.evref = evRef;
                        ViewBag.Error = "The evidence item selected does not exist, or you don't have permission to view it.";
                    } else
                    {
                        // SHOW TREE INFO FOR SPECIFICED ITEM
                        ViewBag.ShowTree = true;
                        ViewBag.url = url;
                        ViewBag.evref = evRef;

                    }
                } catch(Exception ex){
                    ViewBag.Error = "Error on loading selected item: " + ex.Message;
                }
            }

            return View();
        }
    }
}
