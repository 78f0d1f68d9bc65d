/*
 * Builds pie-chart data about file access for a custom page, with one entry per piece of evidence
 * and one combined "Global" entry placed first. Index checks workspace access, tab access and the
 * licence, then runs three grouped SQL queries against the case database for counts by drive, by
 * user and by file extension. Each evidence reference found in any of the three tables gets one
 * FileAccess entry whose user, drive and extension lists hold at most nine named slices, and
 * extension rows past the ninth fold into an "Other" slice. Drives and users share one colour map
 * and extensions use another, both filled from the Color list in the order keys are first met, so
 * a key keeps one colour across every graph. FixDriveName normalises drive and user names both
 * when the colour maps are built and when slices are looked up, so the two uses must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using DeletionGraph.Models;
using System.Data;
using System.Web.UI.WebControls;

namespace DeletionGraph.Controllers
{
    /// <summary>
    /// MVC controller with a single action; every failure path returns a view rather than throwing,
    /// either an error page or the graph view with an empty model and a message in ViewBag.Message.
    /// </summary>
    public class FileAccessController : Controller
    {
        //GET: FileAccess
        public ActionResult Index()
        {
            // Any exception in this block, including the ones thrown on purpose below, sends the
            // user to the generic error view, so an access failure and a lookup failure look the
            // same to the user.
            try
            {
                int WorkspaceId = Relativity.CustomPages.ConnectionHelper.Helper().GetActiveCaseID();
                // GetActiveCaseID returns -1 when no workspace is active, and that case is treated
                // as no access.
                if (WorkspaceId == -1) //  When Installing the application
                {
                    throw new UnauthorizedAccessException();
                }

                Guid customPageTabObjectType = new Guid("F967AA99-566E-4CF6-BD8A-D46045DA561C");
                // Access is checked for the current user, not the system identity, against the tab
                // object type given by the GUID above, so a user who cannot see that tab never
                // reaches the queries.
                bool customPageTabVisible = UserAccess.DoesUserHaveAccessToRdoByType(Relativity.CustomPages.ConnectionHelper.Helper().GetServicesManager(), Relativity.API.ExecutionIdentity.CurrentUser, WorkspaceId, customPageTabObjectType, "Tab");
                if (!customPageTabVisible)
                    throw new UnauthorizedAccessException("You do not have permission to view this page");
            }
            catch (Exception)
            {
                return View("~/Views/ErrorView.cshtml");
            }
            // The licence check runs only after access passes, so users without access see the
            // error view even on an unlicensed install.
            if (!AFVLic.ValidateLicence(null))
            {
                return View("~/Views/LicenceError.cshtml");
            }

            // Upper limit on named slices per evidence graph for users, drives and extensions. The
            // extension branch below tests rowcount against a literal 9 and the global extension
            // graph uses Take(9), so those two values do not follow this variable.
            int maxNamedSlices = 9;
            // Stays empty unless there is nothing to show or a step fails.
            ViewBag.Message = "";


            try
            {
                // Opens a context on the active workspace's database; GetActiveCaseID is called
                // again here rather than reusing WorkspaceId.
                Relativity.API.IDBContext caseContext = Relativity.CustomPages.ConnectionHelper.Helper().GetDBContext(Relativity.CustomPages.ConnectionHelper.Helper().GetActiveCaseID());
                // One row per evidence, custodian and drive, with the number of opened-file
                // records. The left join keeps opened records that have no summary row, so
                // EvidenceReference and CustodianReference can come back null.
                string driveCountsQuery = @"select s.EvidenceReference,s.CustodianReference,DriveName,count(*) as cnt from eddsdbo.ForensicViewOpened o
                            left join eddsdbo.ForensicViewSummary s on s.ArtifactID = o.EvidenceReference
                            group by s.EvidenceReference,s.CustodianReference,DriveName";
                DataTable driveCounts = caseContext.ExecuteSqlStatementAsDataTable(driveCountsQuery);
                // Same grouping by user; a null user ID is reported as 'Unknown', so FixDriveName
                // never receives a null user.
                string userCountsQuery = @"select s.EvidenceReference,s.CustodianReference,isnull(userid,'Unknown') as UserID,count(*) as cnt from eddsdbo.ForensicViewOpened o
                                            left join eddsdbo.ForensicViewSummary s on s.ArtifactID = o.EvidenceReference
                                            group by s.EvidenceReference,s.CustodianReference,isnull(userid,'Unknown')";

                DataTable userCounts = caseContext.ExecuteSqlStatementAsDataTable(userCountsQuery);
                // Extension counts come from the CFED table rather than the opened-files table,
                // and blank or null extensions are left out. The SQL order is by count within each
                // evidence, but the loop below sorts again after filtering.
                string extensionCountsQuery = @"select s.EvidenceReference,s.CustodianReference,isnull(Extension,'') as Extension ,count(*) as [count] 
	                                            from eddsdbo.CFED c
	                                            left join EDDSDBO.ForensicViewSummary s on s.ArtifactID = c.EvidenceReference
	                                            where isnull(Extension,'') != '' 
	                                            group by s.EvidenceReference,s.CustodianReference,isnull(Extension,'') order by EvidenceReference,count(*) desc";
                DataTable extensionCounts = caseContext.ExecuteSqlStatementAsDataTable(extensionCountsQuery);

                // Distinct evidence references in first-seen order across the drive, user and
                // extension tables; this order sets the order of the per-evidence graphs.
                List<string> Evidence = new List<string>();
                // Drives and users share one colour map, so a given name gets the same colour in
                // every evidence graph and in the global graph. Each new key takes the colour at
                // position Count, which means the first key seen gets Color[0], the second gets
                // Color[1], and so on, starting again at Color[0] once the list is used up.
                Dictionary<string, string> UserDriveColourMap = new Dictionary<string, string>();
                // Separate map for extensions, also indexed by its own Count, so the first
                // extension gets Color[0] even though a drive may already hold that colour.
                Dictionary<string, string> ExtensionColourMap = new Dictionary<string, string>();

                // Drive names are normalised before use as keys, e.g. "c:" and " C: " both become
                // "C:\" and share one colour. A null DriveName would make FixDriveName throw, and
                // the outer catch turns that into a message.
                foreach (DataRow dr in driveCounts.Rows)
                {
                    if (!Evidence.Contains(dr.Field<string>("EvidenceReference")))
                        Evidence.Add(dr.Field<string>("EvidenceReference"));
                    string drivename = FixDriveName(dr.Field<string>("DriveName"));
                    if (!UserDriveColourMap.ContainsKey(drivename))
                        UserDriveColourMap.Add(drivename, Color[UserDriveColourMap.Count % Color.Count]);
                }
                foreach (DataRow dr in userCounts.Rows)
                {
                    if (!Evidence.Contains(dr.Field<string>("EvidenceReference")))
                        Evidence.Add(dr.Field<string>("EvidenceReference"));
                    // User IDs get the same normalisation and the same map as drives, so a user ID
                    // equal to a drive name after normalisation takes the drive's colour.
                    string username = FixDriveName(dr.Field<string>("UserID"));
                    if (!UserDriveColourMap.ContainsKey(username))
                        UserDriveColourMap.Add(username, Color[UserDriveColourMap.Count % Color.Count]);
                }
                // Only collects evidence references; extension colours are assigned later, inside
                // the per-evidence loop and again for the global graph.
                foreach (DataRow dr in extensionCounts.Rows)
                    if (!Evidence.Contains(dr.Field<string>("EvidenceReference")))
                        Evidence.Add(dr.Field<string>("EvidenceReference"));

                List<FileAccess> result = new List<FileAccess>();

                // When all three tables are empty the per-evidence loop is skipped, but the global
                // entry below is still built and returned, with empty lists and a zero "Other"
                // count.
                if (driveCounts.Rows.Count > 0 || userCounts.Rows.Count > 0 || extensionCounts.Rows.Count > 0)
                {
                    // Starts at 1 and is incremented before use, so the first evidence graph gets
                    // id 2, the second 3, and so on.
                    int i = 1;
                    foreach(string evidenceRef in Evidence)
                    {
                        i++;
                        FileAccess accessGraph = new FileAccess();
                        // Each section sets its flag when its whole table has any rows, even if
                        // this evidence matches none of them; the graph then counts as present
                        // with empty lists.
                        accessGraph.usergraph = false;
                        accessGraph.extensiongraph = false;
                        accessGraph.drivegraph = false;
                        accessGraph.Evidence = evidenceRef;
                        accessGraph.id = i;
                        accessGraph.Custodian = "";
                        // Single quotes are doubled because the value is placed inside a quoted
                        // literal in a DataTable.Select filter; a null reference becomes empty
                        // text.
                        string evidenceFilter = (evidenceRef ?? "").Replace("'", "''");

                        if (userCounts.Rows.Count > 0)
                        {
                            List<string> usernames = new List<string>();
                            List<int> fileCount = new List<int>();
                            List<string> colour = new List<string>();
                            string custodianname = "";
                            int rowcount = 0;
                            // The filtered rows are sorted again by count descending, so the
                            // slices kept are the nine largest for this evidence.
                            foreach (DataRow dr in userCounts.Select("EvidenceReference = '" + evidenceFilter + "'").OrderByDescending(r => r.Field<int>("cnt")))
                            {
                                // For users, rows after the ninth are skipped entirely; unlike
                                // extensions there is no "Other" slice, so the user slices can sum
                                // to less than the evidence total.
                                if (rowcount < maxNamedSlices)
                                {
                                    // The colour-map keys were built with FixDriveName, so the
                                    // user ID is normalised the same way here to find its key.
                                    string username = FixDriveName(dr.Field<string>("UserID"));
                                    usernames.Add(username);
                                    fileCount.Add(dr.Field<int>("cnt"));
                                    colour.Add(UserDriveColourMap[username]);
                                    // Ends up holding the custodian of the last kept row.
                                    custodianname = dr.Field<string>("CustodianReference");
                                }
                                rowcount++;
                            }
                            accessGraph.usergraph = true;
                            accessGraph.Per_User_FileCount = fileCount;
                            accessGraph.UserIDs = usernames;
                            accessGraph.Per_User_Colours = colour;
                            
                            // The custodian comes from the first section that yields a non-blank
                            // value: users first, then drives, then extensions.
                            if (string.IsNullOrWhiteSpace(accessGraph.Custodian))
                                accessGraph.Custodian = custodianname;
                        }

                        if (driveCounts.Rows.Count > 0)
                        {
                            List<string> drivenames = new List<string>();
                            List<int> fileCount = new List<int>();
                            List<string> colour = new List<string>();
                            string custodianname = "";
                            int rowcount = 0;
                            foreach (DataRow dr in driveCounts.Select("EvidenceReference = '" + evidenceFilter + "'").OrderByDescending(r => r.Field<int>("cnt")))
                            {
                                if (rowcount < maxNamedSlices)
                                {
                                    string drivename = FixDriveName(dr.Field<string>("DriveName"));
                                    // index counts the names already in the list that are strictly
                                    // longer, so the new name goes after all longer names and
                                    // before any of equal or shorter length. Example: with
                                    // ["ABCDE", "C:\"], inserting "XY" gives index 2 and appends
                                    // it, while "E:\" gives index 1 and lands ahead of "C:\".
                                    // Drive slices therefore run longest name first, not by count.
                                    int index = 0;
                                    foreach (string item in drivenames)
                                    {
                                        if (drivename.Length < item.Length)
                                        {
                                            index++;
                                        }
                                    }

                                    // The three inserts use the same index, which keeps names,
                                    // counts and colours aligned position by position.
                                    drivenames.Insert(index, drivename);
                                    fileCount.Insert(index, dr.Field<int>("cnt"));
                                    // The key was added in the drive loop above with the same
                                    // normalisation, so this lookup finds it.
                                    colour.Insert(index, UserDriveColourMap[drivename]);
                                    custodianname = dr.Field<string>("CustodianReference");
                                }
                                rowcount++;
                            }
                            accessGraph.drivegraph = true;
                            if (string.IsNullOrWhiteSpace(accessGraph.Custodian))
                                accessGraph.Custodian = custodianname;
                            accessGraph.Per_Drive_FileCount = fileCount;
                            accessGraph.DriveNames = drivenames;
                            accessGraph.Per_Drive_Colours = colour;
                        }

                        if (extensionCounts.Rows.Count > 0)
                        {
                            List<string> extensions = new List<string>();
                            List<int> fileCount = new List<int>();
                            List<string> colour = new List<string>();
                            string custodianname = "";
                            int rowcount = 0;
                            foreach (DataRow dr in extensionCounts.Select("EvidenceReference = '" + evidenceFilter + "'").OrderByDescending(r => r.Field<int>("count")))
                            {
                                // Unlike the user and drive sections, this is set on every row, so
                                // it holds the custodian of the last row, including rows folded
                                // into "Other".
                                custodianname = dr.Field<string>("CustodianReference");
                                // Lower-casing can turn two database rows into the same extension,
                                // e.g. "PDF" and "pdf", and the second row's count is then added
                                // to the first slice. Such a merge still uses one of the nine row
                                // slots, so fewer than nine named slices can result.
                                string extension = dr.Field<string>("Extension").ToLower();
                                if (rowcount < maxNamedSlices)
                                {
                                    // fileCount is kept parallel to extensions, so IndexOf on the
                                    // name gives the slot to add into.
                                    if (extensions.Contains(extension))
                                    {
                                        fileCount[extensions.IndexOf(extension)] += dr.Field<int>("count");
                                    }
                                    else
                                    {
                                        try
                                        {
                                            extensions.Add(extension);
                                            fileCount.Add(dr.Field<int>("count"));
                                            // A new extension takes the next colour in
                                            // ExtensionColourMap, so the same extension keeps its
                                            // colour in every evidence graph and in the global
                                            // graph.
                                            if (!ExtensionColourMap.ContainsKey(extension))
                                                ExtensionColourMap.Add(extension, Color[ExtensionColourMap.Count % Color.Count]);
                                            colour.Add(ExtensionColourMap[extension]);
                                        }
                                        catch (Exception e)
                                        {
                                            // Each numbered failure path sets its message and
                                            // returns the view with an empty list, dropping all
                                            // graphs built so far.
                                            ViewBag.Message = "Error 2: " + e.Message;
                                            List<FileAccess> fa = new List<FileAccess>();
                                            ViewData.Model = fa;
                                            return View(fa);
                                        }
                                    }
                                }
                                else
                                {
                                    // Only the first nine rows (0 to 8) get their own slice. Row 9
                                    // opens the "Other" slot after them in fileCount. Every later
                                    // row adds into that slot. The rows arrive sorted
                                    // by count descending, so "Other" holds the smallest
                                    // extensions.
                                    if (rowcount == 9)
                                    {
                                        try
                                        {
                                            // "Other" is appended after the named slices, and its
                                            // starting count is the count of row 9.
                                            extensions.Add("Other");
                                            fileCount.Add(dr.Field<int>("count"));
                                            if (!ExtensionColourMap.ContainsKey("Other"))
                                                ExtensionColourMap.Add("Other", Color[ExtensionColourMap.Count % Color.Count]);
                                            colour.Add(ExtensionColourMap["Other"]);

                                        }
                                        catch (Exception e)
                                        {
                                            ViewBag.Message = "Error 3: " + e.Message;
                                            List<FileAccess> fa = new List<FileAccess>();
                                            ViewData.Model = fa;
                                            return View(fa);
                                        }
                                    }
                                    else
                                    {
                                        // Rows 10 onward add into the "Other" slot made at row 9,
                                        // which exists by then because rowcount grows by exactly
                                        // one per row.
                                        fileCount[extensions.IndexOf("Other")] += dr.Field<int>("count");
                                    }
                                }
                                rowcount++;
                            }
                            accessGraph.extensiongraph = true;
                            accessGraph.ExtensionCount = fileCount;
                            accessGraph.Extensions = extensions;
                            accessGraph.Extension_Colours = colour;

                            if (string.IsNullOrWhiteSpace(accessGraph.Custodian))
                                accessGraph.Custodian = custodianname;
                        }
                        // An entry is kept when any section flag is set, which by the flag rule
                        // above happens whenever any of the three tables had rows.
                        if (accessGraph.usergraph || accessGraph.drivegraph || accessGraph.extensiongraph)
                            result.Add(accessGraph);
                    }

                }
                else
                {
                    ViewBag.Message = "No graphs to show";
                }

                // The global entry starts with all three flags set and empty lists, and is filled
                // by merging the per-evidence graphs. It does not query the database again, so it
                // sums only the slices already kept per evidence.
                FileAccess global = new FileAccess()
                {
                    Evidence = "Global",
                    Custodian = "All",

                    usergraph = true,
                    UserIDs = new List<string>(),
                    Per_User_FileCount = new List<int>(),
                    Per_User_Colours = new List<string>(),

                    drivegraph = true,
                    DriveNames = new List<string>(),
                    Per_Drive_FileCount = new List<int>(),
                    Per_Drive_Colours = new List<string>(),

                    extensiongraph = true,
                    ExtensionCount = new List<int>(),
                    Extension_Colours = new List<string>(),
                    Extensions = new List<string>()
                };

                // Extension counts are totalled by name first, because the global graph keeps only
                // the largest nine afterwards.
                Dictionary<string, int> extensionTotals = new Dictionary<string, int>();
                foreach (FileAccess fa in result)
                {
                    if (fa.usergraph)
                    {
                        try
                        {
                            foreach (string s in fa.UserIDs)
                            {
                                // A user seen for the first time takes its count and colour from
                                // the first evidence graph that lists it, and later graphs only
                                // add their counts. Example: user A with 5 files in one graph and
                                // 3 in another gives one global slice of 8.
                                int index = global.UserIDs.IndexOf(s);
                                if (index == -1)
                                {
                                    global.UserIDs.Add(s);
                                    // IndexOf(s) looks up the position of s in this graph's own
                                    // lists, which run parallel to UserIDs.
                                    global.Per_User_FileCount.Add(fa.Per_User_FileCount[fa.UserIDs.IndexOf(s)]);
                                    global.Per_User_Colours.Add(fa.Per_User_Colours[fa.UserIDs.IndexOf(s)]);
                                }
                                else
                                {
                                    global.Per_User_FileCount[index] += fa.Per_User_FileCount[fa.UserIDs.IndexOf(s)];
                                }
                            }
                        }
                        catch(Exception e)
                        {
                            ViewBag.Message = "Error 4: " + e.Message;
                            List<FileAccess> fa2 = new List<FileAccess>();
                            ViewData.Model = fa2;
                            return View(fa2);
                        }
                    }
                    if (fa.drivegraph)
                    {
                        try
                        {
                            foreach (string s in fa.DriveNames)
                            {
                                // Same merge as for users; because drive colours come from the
                                // shared map, the colour taken from the first graph matches the
                                // colour in every other graph.
                                int index = global.DriveNames.IndexOf(s);
                                if (index == -1)
                                {
                                    global.DriveNames.Add(s);
                                    global.Per_Drive_FileCount.Add(fa.Per_Drive_FileCount[fa.DriveNames.IndexOf(s)]);
                                    global.Per_Drive_Colours.Add(fa.Per_Drive_Colours[fa.DriveNames.IndexOf(s)]);
                                }
                                else
                                {
                                    global.Per_Drive_FileCount[index] += fa.Per_Drive_FileCount[fa.DriveNames.IndexOf(s)];
                                }
                            }
                        }
                        catch(Exception e)
                        {
                            ViewBag.Message = "Error 5: " + e.Message;
                            List<FileAccess> fa2 = new List<FileAccess>();
                            ViewData.Model = fa2;
                            return View(fa2);
                        }
                    }
                    if (fa.extensiongraph)
                    {
                        try
                        {
                            foreach (string s in fa.Extensions)
                            {
                                // Per-evidence "Other" slots are summed here under the key "Other"
                                // like any other extension, and they are split out again below.
                                if (!extensionTotals.ContainsKey(s))
                                {
                                    extensionTotals.Add(s, fa.ExtensionCount[fa.Extensions.IndexOf(s)]);
                                }
                                else
                                {
                                    extensionTotals[s] += fa.ExtensionCount[fa.Extensions.IndexOf(s)];
                                }
                            }
                        }
                        catch(Exception e)
                        {
                            ViewBag.Message = "Error 6: " + e.Message;
                            List<FileAccess> fa2 = new List<FileAccess>();
                            ViewData.Model = fa2;
                            return View(fa2);
                        }
                    }
                }

                try
                {
                    IEnumerable<KeyValuePair<string, int>> top9;
                    try
                    {
                        // Drops the summed "Other", orders the rest by total descending and keeps
                        // the top nine. Extensions past the ninth are not added to the global
                        // "Other" slice, so the global total can be below the sum of the evidence
                        // graphs.
                        top9 = extensionTotals.Where(x => x.Key != "Other").OrderByDescending(entry => entry.Value)
                                                                  .ToDictionary(pair => pair.Key, pair => pair.Value).Take(9);
                    }
                    catch (Exception e)
                    {
                        ViewBag.Message = "Error 7.1: " + e.Message;
                        List<FileAccess> fa2 = new List<FileAccess>();
                        ViewData.Model = fa2;
                        return View(fa2);
                    }
                    foreach (var record in top9)
                    {
                        global.Extensions.Add(record.Key);
                        global.ExtensionCount.Add(record.Value);
                        if (!ExtensionColourMap.ContainsKey(record.Key))
                            ExtensionColourMap.Add(record.Key, Color[ExtensionColourMap.Count % Color.Count]);
                        global.Extension_Colours.Add(ExtensionColourMap[record.Key]);
                    }
                    // "Other" is always the last global extension slice; its count is the sum of
                    // the per-evidence "Other" counts, or 0 when no evidence had more than nine
                    // extension rows.
                    global.Extensions.Add("Other");
                    if (extensionTotals.ContainsKey("Other"))
                        global.ExtensionCount.Add(extensionTotals["Other"]);
                    else
                        global.ExtensionCount.Add(0);

                    try
                    {
                        // Needed when no evidence graph created an "Other" slot; "Other" then
                        // takes the next position in the colour sequence.
                        if (!ExtensionColourMap.ContainsKey("Other"))
                            ExtensionColourMap.Add("Other", Color[ExtensionColourMap.Count % Color.Count]);
                        global.Extension_Colours.Add(ExtensionColourMap["Other"]);
                    }
                    catch (Exception e)
                    {
                        ViewBag.Message = "Error 7.2: " + e.Message;
                        List<FileAccess> fa2 = new List<FileAccess>();
                        ViewData.Model = fa2;
                        return View(fa2);
                    }
                }
                catch (Exception e)
                {
                    ViewBag.Message = "Error 7: " + e.Message;
                    List<FileAccess> fa2 = new List<FileAccess>();
                    ViewData.Model = fa2;
                    return View(fa2);
                }
                // The global graph goes first in the model, ahead of the per-evidence graphs in
                // first-seen order.
                result.Insert(0, global);
                ViewData.Model = result;

                return View(result);
            }
            catch (Exception e)
            {
                // Query or lookup failures that no numbered handler catches end here, showing the
                // raw exception message with no graphs.
                ViewBag.Message = e.Message;
                List<FileAccess> fa = new List<FileAccess>();
                ViewData.Model = fa;
                return View(fa);
            }
        }
        /// <summary>
        /// Trims the name, upper-cases it and adds a trailing backslash when it ends in a colon, so
        /// "d:" becomes "D:\" and "D:\" stays as it is. It is used for user IDs too, where the
        /// upper-casing makes IDs that differ only in case share a key and a colour. Expects a
        /// non-null argument.
        /// </summary>
        public string FixDriveName(string drivename)
        {
            string result = drivename.Trim().ToUpper();
            if(result.EndsWith(":")) {
                result += @"\";
            }
                return result;
        }
        /// <summary>
        /// Builds a new list on every read, so each access indexes into a fresh copy. Entries are
        /// CSS colour strings in hex or rgba form, and some values appear more than once, so two
        /// keys can share a colour before the index wraps.
        /// </summary>
        public static List<string> Color
        {
            get
            {
                return new List<string>(new string[]
                {
                    "#92a8d1","#034f84","#f7cac9","#f7786b","#d5f4e6","#80ced6","#f9d5e5","#b8a9c9","#c94c4c","#eea29a","#b1cbbb","#deeaee","#f4e1d2","#b2b2b2","#50394c","#ffef96","#eeac99","#e06377","#96ceb4","#d6d4e0","#622569","#36486b",
                    "rgba(245, 250, 85,1)",
                    "rgba(250, 173, 85,1)",
                    "rgba(250, 91, 85,1)",
                    "rgba(250, 85, 162, 1)",
                    "rgba(250, 85, 245, 1)",
                    "rgba(173, 85, 250, 1)",
                    "rgba(91, 85, 250, 1)",
                    "rgba(85, 162, 250, 1)",
                    "rgba(85, 245, 250, 1)",
                    "rgba(85, 250, 173, 1)",
                    "rgba(85, 250, 91, 1)",
                    "rgba(162, 250, 85, 1)",
                    "rgba(245, 150, 6,1)","rgba(80, 143, 80,1)","rgba(10, 91, 85,1)","rgba(50, 85, 50, 1)","rgba(90, 85, 200, 1)","rgba(120, 85, 100, 1)","rgba(150, 85, 130, 1)","rgba(185, 62, 150, 1)","rgba(205, 245, 30, 1)",
                    "#50394c","#ffef96","#eeac99","#e06377","#96ceb4","#d6d4e0","#622569","#36486b",
                    "rgba(245, 250, 85,1)",
                    "rgba(240, 250, 173, 1)",
                    "rgba(160, 160, 161, 1)",
                    "rgba(182, 250, 45, 1)",
                    "rgba(85, 250, 173, 1)",
                    "rgba(85, 250, 91, 1)",
                    "rgba(162, 250, 85, 1)",
                    "rgba(97, 63, 117, 1)",
                    "rgba(9, 4, 70, 1)",
                    "rgba(202, 231, 185, 1)",
                    "rgba(255, 172, 129, 1)",
                    "rgba(239, 121, 138, 1)",
                    "rgba(245, 150, 6,1)","rgba(80, 143, 80,1)","rgba(10, 91, 85,1)","rgba(50, 85, 50, 1)","rgba(90, 85, 200, 1)","rgba(120, 85, 100, 1)","rgba(150, 85, 130, 1)","rgba(185, 62, 150, 1)","rgba(205, 245, 30, 1)","rgba(240, 250, 173, 1)",
                    "rgba(160, 160, 161, 1)",
                    "rgba(182, 250, 45, 1)",
                });
            }
        }

    }
}
