/*
 * Serves one MVC page that charts, for each evidence source, how many hidden items fall on each
 * day and how much logical size they add up to. Index first checks the active workspace and the
 * caller's tab access, and any failure there returns an error view. It then checks a licence and
 * reads two graph settings from a configuration table. Next it runs one query for daily
 * hidden-item totals and one for evidence sources, and builds a TimeTable per source by filtering
 * the daily rows to that source. Problems are appended as text to ViewBag.Message, which is
 * cleared when nothing was added.
 */
using DeletionGraph.Models;
using Relativity.API;
using Relativity.CustomPages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace DeletionGraph.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Returns one of three views: the error view, the licence error view, or the default view
        /// with a list of TimeTable as its model.
        /// </summary>
        public ActionResult Index()
        {
            try
            {
                int workspaceArtifactID = ConnectionHelper.Helper().GetActiveCaseID();

                // An active case ID of -1 is treated as having no workspace, and the exception
                // sends control to the catch below.
                if (workspaceArtifactID == -1)
                {
                    throw new UnauthorizedAccessException();
                }

                Guid objectGuid = new Guid("8EFA78FD-9183-441E-B371-E01B1D47AAB0");
                // The check is made against the object type identified by the GUID with the "Tab"
                // argument, under the current user's identity; a false result is turned into an
                // exception.
                bool validation = UserAccess.DoesUserHaveAccessToRdoByType(ConnectionHelper.Helper().GetServicesManager(), ExecutionIdentity.CurrentUser, workspaceArtifactID, objectGuid, "Tab");

                if (!validation)
                {
                    throw new UnauthorizedAccessException("You do not have permission to view this page");
                }
            }
            catch (Exception e)
            {
                // Any exception from the lookup or the access check ends here, including the two
                // thrown above; the exception's text is not passed to the view.
                return View("~/Views/ErrorView.cshtml");
            }
            // The licence is checked only after access has passed.
            if (AFVLic.ValidateLicence() == false)
            {
                return View("~/Views/LicenceError.cshtml");
            }
            else
            {
                // Seeded with a header so the comparison near the end can tell whether any error
                // text was appended.
                ViewBag.Message = "Errors:<br/>";
                try
                {
                    IDBContext sourceCaseContext = ConnectionHelper.Helper().GetDBContext(ConnectionHelper.Helper().GetActiveCaseID());
                    // These defaults hold when a setting row is missing or its value is rejected
                    // below.
                    int graph_history_months = 3;
                    string graph_pivot_date = "Today";


                    string settingsQuery = "select [SettingName],[Value] from eddsdbo.ForensicViewConfiguration where [SettingName] in ('Graph History Months','Graph Pivot Date')";
                    var settings = sourceCaseContext.ExecuteSqlStatementAsDataTable(settingsQuery);
                    if (settings != null && settings.Rows.Count > 0)
                    {
                        foreach (DataRow r in settings.Rows)
                        {
                            if (r.Field<string>("SettingName") == "Graph History Months")
                            {
                                int configuredMonths = -1;
                                // TryParse sets configuredMonths to 0 when parsing fails, so "6"
                                // gives 6 while "0", "-2" or "abc" leave the default of 3.
                                int.TryParse(r.Field<string>("Value"), out configuredMonths);
                                if (configuredMonths > 0)
                                {
                                    graph_history_months = configuredMonths;
                                }
                            }
                            else if (r.Field<string>("SettingName") == "Graph Pivot Date")
                            {
                                // A blank or whitespace value keeps "Today".
                                if (!string.IsNullOrWhiteSpace(r.Field<string>("Value")))
                                {
                                    graph_pivot_date = r.Field<string>("Value");
                                }
                            }
                        }
                    }

                    // Groups hidden items (a null isHidden counts as not hidden) by evidence and
                    // calendar day of maxdate, giving a count and a bigint sum of MaxLogicalSize
                    // in which null sizes count as 0.
                    string hiddenItemsPerDayQuery = @"select 
	                                S.EvidenceReference,
	                                CONVERT(date, maxdate) as date_day,
	                                count(*) as total_item_count,
	                                sum(convert(bigint,isnull(MaxLogicalSize,0))) as total_logical_size_bytes                                 
                                    from EDDSDBO.cfed c
                                    left join  EDDSDBO.ForensicViewSummary s on s.ArtifactID = c.EvidenceReference
									where isnull(isHidden,0) = 1 
                                    group by S.EvidenceReference,CONVERT(date, maxdate)";
                    var hiddenItemsPerDay = sourceCaseContext.ExecuteSqlStatementAsDataTable(hiddenItemsPerDayQuery);



                    // One row per evidence source with its custodian fields, ordered by custodian
                    // last name descending; that order becomes the order of graphs in the model.
                    string evidenceSourcesQuery = @"select 
	                                    S.EvidenceReference,
	                                    CONVERT(date, max(maxdate)) as maxdate,
	                                    CONVERT(date, min(maxdate)) as mindate,
	                                                    s.CustodianReference as custodian_reference,
	                                                    s.CustodianFirstName as custodian_first_name,
	                                                    s.CustodianLastName as custodian_last_name,
                                                        s.DataDate as data_date,
                                                        s.DateAcquired as acquisition_date
                                        from EDDSDBO.cfed c
                                        left join  EDDSDBO.ForensicViewSummary s on s.ArtifactID = c.EvidenceReference
                                        group by S.EvidenceReference,s.CustodianReference,s.CustodianFirstName,s.CustodianLastName,s.DataDate,s.DateAcquired
                                           order by s.CustodianLastName desc
                                                     ";

                    var evidenceSources = sourceCaseContext.ExecuteSqlStatementAsDataTable(evidenceSourcesQuery);


                    List<TimeTable> allTables = new List<TimeTable>();

                    // If either table is null, no graphs are built and the empty list is assigned
                    // as the model below.
                    if (evidenceSources != null && hiddenItemsPerDay != null)
                    {
                        if (evidenceSources.Rows.Count == 0)
                        {
                            // Replacing the message means the check near the end will not clear
                            // it, so the view shows this text; the model ends up as an empty list
                            // either way.
                            ViewBag.Message = "No graphs to show";
                            ViewData.Model = new List<TimeTable>();
                        }
                        else
                        {
                            // Declared outside the try so the catch can name the source. If the
                            // failure comes before they are set, they still hold the previous
                            // row's values.
                            String evidence = "";
                            String custodian = "";
                            foreach (DataRow sourceRow in evidenceSources.Rows)
                            {
                                try
                                {
                                    TimeTable thisTimetable = new TimeTable();
                                    thisTimetable.Custodian = sourceRow.Field<string>("custodian_reference");
                                    custodian = thisTimetable.Custodian;
                                    thisTimetable.Evidence = sourceRow.Field<string>("EvidenceReference");
                                    evidence = thisTimetable.Evidence;
                                    // A null last name makes ToUpper throw; the per-row catch then
                                    // skips this source and appends an error.
                                    thisTimetable.Custodian_name = sourceRow.Field<string>("custodian_last_name").ToUpper() + ", " + sourceRow.Field<string>("custodian_first_name");
                                    // "Acquisition Date" and "Data Date" read the source's own
                                    // dates, and a null in the chosen column throws and skips the
                                    // row.
                                    if (graph_pivot_date == "Acquisition Date")
                                    {
                                        thisTimetable.MaxDate = sourceRow.Field<DateTime>("acquisition_date").Date;
                                    }
                                    else if (graph_pivot_date == "Data Date")
                                    {
                                        thisTimetable.MaxDate = sourceRow.Field<DateTime>("data_date").Date;
                                    }
                                    else if (graph_pivot_date == "Today")
                                    {
                                        thisTimetable.MaxDate = DateTime.Now.Date;
                                    }
                                    else if (DateTime.TryParseExact(graph_pivot_date, "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind, out DateTime pivotDate))
                                    {
                                        thisTimetable.MaxDate = pivotDate;
                                    }
                                    else
                                    {
                                        thisTimetable.MaxDate = DateTime.Now.Date;
                                    }
                                    // AddMonths clamps to the end of a shorter month. The daily
                                    // rows added below are not limited to this range in this
                                    // method.
                                    thisTimetable.MinDate = thisTimetable.MaxDate.AddMonths(-1 * graph_history_months);
                                    thisTimetable.FileCount = new List<int>();
                                    thisTimetable.Date = new List<DateTime>();
                                    thisTimetable.SizeCount = new List<double?>();
                                    // Scans the whole daily table for each source and skips days
                                    // with a null date. The three lists are filled together, so
                                    // entry n of each describes the same day.
                                    foreach (DataRow dayRow in hiddenItemsPerDay.AsEnumerable().Where(row => row.Field<string>("EvidenceReference") == thisTimetable.Evidence && row.Field<DateTime?>("date_day") != null))
                                    {
                                        thisTimetable.Date.Add(dayRow.Field<DateTime>("date_day").Date);
                                        thisTimetable.FileCount.Add(dayRow.Field<int>("total_item_count"));
                                        var size = dayRow.Field<long?>("total_logical_size_bytes");
                                        // Bytes divided by 1000^2, so the value is in decimal
                                        // megabytes: 2,500,000 bytes gives 2.5. A null sum stays
                                        // null and is added as null.
                                        var sizeInMB = size / Math.Pow(1000, 2);
                                        // Rounded to two decimals, so 1,234,567 bytes is stored as
                                        // 1.23.
                                        thisTimetable.SizeCount.Add(size == null ? null : (double?)Math.Round((double)sizeInMB, 2));
                                    }
                                    // Reached only when every step for the row succeeded, so
                                    // failed sources are left out rather than added half-built.
                                    allTables.Add(thisTimetable);
                                }
                                catch (Exception e)
                                {
                                    try
                                    {
                                        // Appended with no separator, so several failures run
                                        // together in one string.
                                        ViewBag.Message += $"Error with a graph ({evidence} {custodian}): {e.Message}";
                                    }
                                    catch (Exception e2)
                                    {
                                        // Fallback text used if building the first message throws.
                                        ViewBag.Message += $"Error with a graph {e.Message} | [And couldn't get name of custodian or evidence" + e2.Message + "]";
                                    }
                                }
                            }
                        }
                    }
                    ViewData.Model = allTables;
                }
                catch (Exception e)
                {
                    // Outer catch for failures in the settings read or the queries. It appends the
                    // message, the inner exception's message and the stack trace, and the empty
                    // catches swallow any error from reading them, such as a null InnerException.
                    ViewBag.Message += $"Error - {e.Message}";
                    try
                    {
                        ViewBag.Message += $" |{e.InnerException.Message}";
                    }
                    catch { }
                    try
                    {
                        ViewBag.Message += $" |{e.StackTrace}";
                    }
                    catch { }
                    // Reset so the view still gets a list to render.
                    ViewData.Model = new List<TimeTable>();
                }

                // Only the header means nothing was appended, so the message is cleared and the
                // view shows no error text.
                if (ViewBag.Message == "Errors:<br/>")
                {
                    ViewBag.Message = "";
                }
                return View();
            }
        }
    }
}
