/*
 * Serves the splash page. It first requires an active case and tab access for the current user,
 * and any failure there leads to the shared error view. It then checks the licence response from
 * AFVLic and, when that passes, decodes the third field of the response into ViewBag.LicenceInfo.
 */
using System;
using System.Web.Mvc;
using Newtonsoft.Json;
using Relativity;
using Relativity.API;
using Relativity.CustomPages;


namespace DeletionGraph.Controllers
{
    public class SplashController : Controller
    {
        public ActionResult Index()
        {
            // SECURITY CHECK
            try
            {
                int caseId = Relativity.CustomPages.ConnectionHelper.Helper().GetActiveCaseID();

                // A case ID of -1 is treated as no active case, and throwing here routes to the
                // same error view as a failed permission check.
                if (caseId == -1) {
                    throw new UnauthorizedAccessException();
                }

                // REQUIRE PERMISSION ON ACTIVE CASE: VIEW OBJECTS, VIEW TAB, OR VIEW CHOICE
                Guid tabGuid = new Guid("651AF2C4-7BE9-43DC-93BA-422D67822DC1");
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

            string licenceResponse = AFVLic.GetLicenceResponse();

            if (!AFVLic.ValidateLicence(licenceResponse))
            {
                return View("~/Views/LicenceError.cshtml");
            }


            ViewBag.Message = "";
            ViewBag.LicenceInfo = "Error getting licence info";

            try
            {
                // Split('|')[2] takes the third field, so "a|b|c" yields "c" before decoding; if
                // there are fewer than three fields or decoding throws, the fallback text set
                // above stays.
                ViewBag.LicenceInfo = AFVLic.Base64Decode(licenceResponse.Split('|')[2]).ToString();
            }
            catch { }

            return View();
        }
    }
}
