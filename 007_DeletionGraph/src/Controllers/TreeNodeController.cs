/*
 * Serves an evidence tree as JSON to a client-side tree view. Index first checks the active case
 * and the user's access to a tab, then reads the ref, id, str and ids query values and picks one
 * of four modes. GetKids fetches one level per call with a parameterized query. The multi-branch
 * and search modes load every row for the evidence reference once and build subtrees in memory
 * with GetKidsOffline, and search results are reduced by CollectNodesToOpen to the ids of nodes to
 * expand. The icon URLs and NodeIdsToOpen are instance fields set inside Index and read by the
 * helpers, and failures after the access check come back as short error-code strings in a JSON
 * response.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Newtonsoft.Json;
using Relativity.API;
using Relativity.CustomPages;

#endregion

namespace DeletionGraph.Controllers
{
	public class TreeNodeController : Controller
	    {
        /// <summary>
        /// Absolute URL of the folder icon, built from the request URL early in Index. GetKids and
        /// GetKidsOffline copy it into every folder node, so nodes get a null icon if those helpers
        /// run before Index sets it.
        /// </summary>
        private string foldericon;
        /// <summary>
        /// Same as foldericon, but used for rows whose isfolder flag is false.
        /// </summary>
        private string fileicon;
        /// <summary>
        /// Ids collected by CollectNodesToOpen for the search response. It stays null until the
        /// search branch of Index creates it, and CollectNodesToOpen calls Contains and Add on it
        /// without a null check.
        /// </summary>
        private List<int> NodeIdsToOpen;

            /// <summary>
            /// The query string picks the response. A non-blank ids gives an object mapping each
            /// requested node id to its immediate children. Otherwise an id of 0, missing or
            /// unparsable, with a blank str gives the root node with its first level. The same id
            /// with a non-blank str gives the ids of nodes to expand for that search. Any other id
            /// with a non-blank ref gives that node's children, and everything else ends at Error3.
            /// </summary>
            public ActionResult Index()
                {

                    // Access is checked before any tree data is read; any exception in this block,
                    // including a missing active case or a denied tab, returns the error view
                    // instead of JSON.
                    try
                        {
                            int CaseID = ConnectionHelper.Helper().GetActiveCaseID();
                            // -1 is the value this check treats as no active case.
                            if (CaseID == -1)
                                {
                                    throw new UnauthorizedAccessException();
                                }
                            
                            Guid tabguid = new Guid("C632E2F0-C6FB-495B-ADB4-0A405D6C105B");
                            // The check runs as the current user against the tab identified by the
                            // fixed GUID above, inside the active case.
                            bool hasaccess = UserAccess.DoesUserHaveAccessToRdoByType(ConnectionHelper.Helper().GetServicesManager(), ExecutionIdentity.CurrentUser, CaseID, tabguid, "Tab");
                            if (!hasaccess)
                            {
                                throw new UnauthorizedAccessException("You do not have permission to view this page");
                            }
                        }
                    catch (Exception)
                        {
                            return View("~/Views/ErrorView.cshtml");
                        }

                    // i holds the parent node id; it stays 0, which selects the root or search
                    // modes, whenever id is missing or not a number.
                    int i = 0;
                    string d = "";
                    string refe = "", str = "";

                    string url = Request.Url.ToString().Replace("/Tree/", "/TreeNode/");
                    url = url.Substring(0, url.IndexOf("/TreeNode/"));

                    foldericon = url + "/Content/foldericon.png";
                    fileicon = url + "/Content/fileicon.png";

                    //get id of node
                    try
                        {
                            // ref is read before id is parsed, so it keeps its value even when
                            // parsing id throws and the catch leaves i at 0.
                            refe = Request.QueryString["ref"];

                            //is there an parent node id
                            d = Request.QueryString["id"];
                            // int.Parse throws on a missing (null) or non-numeric id, and the
                            // empty catch swallows that.
                            i = int.Parse(d);
                        }
                    catch
                        {
                        }

                    try
                        {
                            // A missing key gives null, which the blank checks below treat the
                            // same as an empty search.
                            str = Request.QueryString["str"];

                        }
                    catch
                        {
                            }

                    string ids = "";
                    try
                        {
                            ids = Request.QueryString["ids"];
                        }
                    catch
                        {

                        }

                    // Any exception that escapes the inner catch blocks ends at the Error681
                    // response.
                    try
                        {
                            if(!string.IsNullOrWhiteSpace(ids))
                                {
                                    //get multiple sub branches of nodes hence plural ids
                                    try
                                        {
                                            // Entries are comma separated, for example 5,x,12; x
                                            // fails TryParse below and is skipped without an
                                            // error.
                                            List<string> strids = ids.Split(',').ToList();

                                            Dictionary<int, object> ret = new Dictionary<int, object>();

                                            // The active case id is read again here to open that
                                            // case's database.
                                            IDBContext eddsDbContext = ConnectionHelper.Helper().GetDBContext(ConnectionHelper.Helper().GetActiveCaseID());

                                            SqlParameter refParameter = new SqlParameter("@ref", refe);

                                            // All rows for the evidence reference are loaded once,
                                            // in ascending nodeid order, so every requested branch
                                            // is built from memory instead of with one query per
                                            // id.
                                            DataTable treeRows = eddsDbContext.ExecuteSqlStatementAsDataTable(@" select nodeid, parentnodeid,  nodename, haschildren,   isfolder
                                                                                                                from    eddsdbo.ForensicViewTree t
                                                                                                                left join   eddsdbo.ForensicViewSummary s on s.ArtifactID = t.EvidenceReference
                                                                                                                where s.EvidenceReference = @ref order by nodeid asc", new List<SqlParameter>() { refParameter});

                                            // With ascending order the first row must be the root,
                                            // nodeid 0; an empty result or a tree without a root
                                            // returns Error190 before any branch is built.
                                            if (treeRows.Rows.Count == 0 || treeRows.Rows[0].Field<int>("nodeid") != 0)
                                                {
                                                    return Json("Error190", JsonRequestBehavior.AllowGet);
                                                }
                                            

                                            foreach (string strid in strids)
                                                {
                                                    int outd = -1;
                                                    // TryParse accepts surrounding spaces, so an entry
                                                    // like " 12" still counts as id 12.
                                                    if(int.TryParse(strid, out outd))
                                                        {
                                                            DataRow row;
                                                            try
                                                                {
                                                                    // The filter is built from the entry only after it
                                                                    // parsed as an int. When no row has that id, Select
                                                                    // returns an empty array, [0] throws and the loop
                                                                    // moves on to the next id.
                                                                    row = treeRows.Select("nodeid = " + strid)[0];
                                                                }
                                                            catch
                                                                {
                                                                    continue;
                                                                }

                                                            treenodeListSearch hm = new treenodeListSearch();
                                                            hm.id = row.Field<int>("nodeid");
                                                            hm.text = row.Field<string>("nodename");
                                                            if (row.Field<bool>("isfolder"))
                                                                {
                                                                    hm.icon = foldericon;
                                                                }
                                                            else
                                                                {
                                                                    hm.icon = fileicon;
                                                                }

                                                            if (row.Field<bool>("haschildren"))
                                                                {
                                                                    // recurse is false, so only the immediate children
                                                                    // are built, each carrying its own haschildren flag
                                                                    // as children. The call returns false instead of a
                                                                    // list when the row says haschildren but no child
                                                                    // rows exist.
                                                                    hm.children = GetKidsOffline(hm.id, ref treeRows, "", false);

                                                                    // Dictionary.Add throws on a repeated key, so an ids
                                                                    // value like 5,5 lands in the catch and returns
                                                                    // Error101.
                                                                    ret.Add(hm.id, hm.children);
                                                                }
                                                            else
                                                                {
                                                                    // A leaf maps to an empty array here, while
                                                                    // GetKidsOffline uses false for a node without
                                                                    // children.
                                                                    ret.Add(hm.id, new List<object>());
                                                                }
                                                        } 
                                                }
                                            // Json.NET writes the int keys as property names, for
                                            // example {"5":[...],"12":[]}, and the text is sent
                                            // with an application/json content type.
                                            return Content(JsonConvert.SerializeObject(ret), "application/json");
                                        }
                                    catch (Exception ex)
                                        {
                                            try
                                                {
                                                    return Json("Error101", JsonRequestBehavior.AllowGet);
                                                }
                                            catch
                                                {
                                                    return Json("Error1011", JsonRequestBehavior.AllowGet);
                                                }
                                        }


                                }
                            else
                                {
                                    // i is 0 both for an explicit id=0 and for a missing or
                                    // invalid id.
                                    if (i == 0)
                                        {

                                            if (string.IsNullOrWhiteSpace(str))
                                                {
                                                    try
                                                        {
                                                            //get the root node - Thats the name of the evidence
                                                            IDBContext caseDbContext = ConnectionHelper.Helper().GetDBContext(ConnectionHelper.Helper().GetActiveCaseID());

                                                            SqlParameter refParameter = new SqlParameter("@ref", refe);


                                                            // Only the root row is fetched. t.Rows[0] throws
                                                            // when the evidence has no root, and that ends at
                                                            // Error0.
                                                            DataTable t = caseDbContext.ExecuteSqlStatementAsDataTable(@" select 
                                                                                                                    nodeid,
                                                                                                                    parentnodeid,
                                                                                                                    nodename,
                                                                                                                    haschildren,
                                                                                                                    isfolder
                                                                                                                from 
                                                                                                                    eddsdbo.ForensicViewTree t
                                                                                                                left join 
                                                                                                                    eddsdbo.ForensicViewSummary s on s.ArtifactID = t.EvidenceReference
                                                                                                                where nodeid = 0 and s.EvidenceReference = @ref", new List<SqlParameter>() { refParameter });

                                                            treenodeList hm = new treenodeList();
                                                            hm.id = 0;
                                                            hm.text = t.Rows[0].Field<string>("nodename");
                                                            hm.icon = foldericon;
                                                            // The first level comes from a separate query
                                                            // through GetKids, so its nodes carry a bool
                                                            // children flag instead of nested lists.
                                                            hm.children = GetKids(i, refe);

                                                            hm.state = new nodestate();
                                                            // The root is sent opened so its first level is
                                                            // shown without another request.
                                                            hm.state.opened = true;

                                                            // MVC Json uses JavaScriptSerializer, which honours
                                                            // the ScriptIgnore attributes on treenodeList and
                                                            // leaves those properties out.
                                                            return Json(hm, JsonRequestBehavior.AllowGet);
                                                        }
                                                    catch
                                                        {
                                                            return Json("Error0", JsonRequestBehavior.AllowGet);
                                                        }
                                                }
                                            else
                                                {
                                                    //Search string supplied - So return the ids of the nodes leading to matches
                                                    try
                                                        {
                                                            //get the root node - Thats the name of the evidence
                                                            IDBContext caseDbContext = ConnectionHelper.Helper().GetDBContext(ConnectionHelper.Helper().GetActiveCaseID());

                                                            SqlParameter refParameter = new SqlParameter("@ref", refe);


                                                            // The whole tree for the reference is loaded because
                                                            // a match can sit at any depth.
                                                            DataTable t = caseDbContext.ExecuteSqlStatementAsDataTable(@" select 
                                                                                                                    nodeid,
                                                                                                                    parentnodeid,
                                                                                                                    nodename,
                                                                                                                    haschildren,
                                                                                                                    isfolder
                                                                                                                from 
                                                                                                                    eddsdbo.ForensicViewTree t
                                                                                                                left join 
                                                                                                                    eddsdbo.ForensicViewSummary s on s.ArtifactID = t.EvidenceReference
                                                                                                                where s.EvidenceReference = @ref order by nodeid asc", new List<SqlParameter>() { refParameter });

                                                            // Same root check as the ids branch, reported here
                                                            // as Error10.
                                                            if(t.Rows.Count == 0 || t.Rows[0].Field<int>("nodeid") != 0)
                                                                {
                                                                    return Json("Error10", JsonRequestBehavior.AllowGet);

                                                                }

                                                            treenodeListSearch hm = new treenodeListSearch();
                                                            hm.id = 0;
                                                            hm.text = t.Rows[0].Field<string>("nodename");
                                                            hm.icon = foldericon;
                                                            hm.state = new nodestate();
                                                            hm.state.opened = true;

                                                            // recurse is true, so the full tree below the root
                                                            // is built in memory, with matchessearch set on
                                                            // every node and state opened on each node that has
                                                            // children.
                                                            hm.children = GetKidsOffline(i, ref t, str, true);

                                                            // The list is reset on each search before
                                                            // CollectNodesToOpen adds to it, so earlier results
                                                            // are not carried over.
                                                            NodeIdsToOpen = new List<int>();
                                                            CollectNodesToOpen(hm);

                                                            // Only the ids are returned. For a root 0 with child
                                                            // 3, whose child 7 matches, the walk adds 3 while
                                                            // visiting 7 and then 0 while visiting 3, giving
                                                            // [3,0]. A search with no hits gives an empty array.
                                                            return Json(NodeIdsToOpen, JsonRequestBehavior.AllowGet);

                                                        }
                                                    catch (Exception ex)
                                                        {
                                                            return Json("Error0", JsonRequestBehavior.AllowGet);
                                                        }
                                                }
                                        }
                                    else
                                        {
                                            // A non-zero id without ref skips this block and falls
                                            // through to Error3.
                                            if (!string.IsNullOrWhiteSpace(refe))
                                                {
                                                    try
                                                        {

                                                            // One level is loaded per request; each returned
                                                            // node's children value is the row's haschildren
                                                            // flag, and its own children come from a later call
                                                            // with its id.
                                                            return Json(GetKids(i, refe), JsonRequestBehavior.AllowGet);

                                                        }
                                                    catch
                                                        {
                                                            return Json("Error1", JsonRequestBehavior.AllowGet);
                                                        }
                                                }
                                        }
                                }

                            // Reached only when id is non-zero and ref is blank.
                            return Json("Error3", JsonRequestBehavior.AllowGet);
                        }
                    catch (Exception ex)
                        {
                            return Json("Error681", JsonRequestBehavior.AllowGet);

                        }
            }

            /// <summary>
            /// Walks the tree after the children are built and fills NodeIdsToOpen with every node
            /// that has a matching descendant. Each child is visited before its own id is tested,
            /// so a hit deep down is added level by level up to the root. A matching node itself is
            /// only added if one of its own descendants also matches; the list holds the nodes to
            /// open, not the hits.
            /// </summary>
            private void CollectNodesToOpen(treenodeListSearch thisnode)
                {
                    
                    // GetKidsOffline stores false for a node without child rows, so a bool here
                    // means a leaf and ends the walk for this branch.
                    if (thisnode.children is bool)
                    {
                        return;
                    }

                    // The cast relies on every non-bool children value being the
                    // List<treenodeListSearch> that GetKidsOffline builds.
                    foreach (treenodeListSearch thechild in (List<treenodeListSearch>)thisnode.children)
                        {
                            CollectNodesToOpen(thechild);

                            if (thechild.matchessearch)
                                {
                                    if (!NodeIdsToOpen.Contains(thisnode.id))
                                        {
                                            NodeIdsToOpen.Add(thisnode.id);
                                        }
                                }
                            else
                                {
                                    //check if a child exists - If it does then mark this as a "match node" -Who cares if it does this many times
                                    if (NodeIdsToOpen.Contains(thechild.id))
                                        {
                                            // The guard keeps each id in the list once, even when
                                            // several children lead to matches.
                                            if (!NodeIdsToOpen.Contains(thisnode.id))
                                                {
                                                    NodeIdsToOpen.Add(thisnode.id);
                                                }
                                        }
                                }
                        }

                }

            /// <summary>
            /// Builds the children of nodeid from rows already in memory. It returns false instead
            /// of an empty list when the table is null or empty or no row has this parent, so a
            /// leaf gets false. With recurse false, each child's children is its haschildren flag;
            /// with recurse true it is the nested result, built depth first through repeated Select
            /// calls on the same table.
            /// </summary>
            private object GetKidsOffline(int nodeid, ref DataTable results, string srch, bool recurse = true)
                {

                    if (results == null || results.Rows.Count == 0)
                        {
                            return false;
                        }


                    List<treenodeListSearch> hm = new List<treenodeListSearch>();
                    // DataTable.Select filters by expression; nodeid comes from an int, so the
                    // filter is always a numeric comparison.
                    DataRow[] rows = results.Select("parentnodeid = " + nodeid.ToString());

                    foreach (DataRow r in rows)
                        {
                            treenodeListSearch ret = new treenodeListSearch();

                            ret.id = r.Field<int>("nodeid");
                            ret.text = r.Field<string>("nodename");
                            // Kept on the node for server-side use; both ignore attributes keep it
                            // out of the JSON.
                            ret.haschildren = r.Field<bool>("haschildren");
                            if (r.Field<bool>("isfolder"))
                                {
                                    ret.icon = foldericon;
                                }
                            else
                                {
                                    ret.icon = fileicon;
                                }

                            // The search runs against the lowercased node name and search term.
                            // An empty or blank search term marks nothing as matched.
                            if (!string.IsNullOrWhiteSpace(srch) && ret.text.ToLower().Contains(srch.ToLower()))
                                {
                                    // The matchessearch flags are what CollectNodesToOpen reads to
                                    // decide which parents to open.
                                    ret.matchessearch = true;
                                }
                            else
                                {
                                    ret.matchessearch = false;
                                }


                            if (!recurse)
                                {
                                    // With a bool here, state stays null, so the node is not
                                    // marked opened.
                                    ret.children = r.Field<bool>("haschildren");
                                }
                            else
                                {
                                    if (r.Field<bool>("haschildren"))
                                        {
                                            // Each recursive call filters the whole table again by
                                            // parentnodeid, one Select per node that has children.
                                            ret.children = GetKidsOffline(ret.id, ref results, srch, true);

                                            // Every node on a built branch is sent opened, so the
                                            // whole loaded subtree is expanded at once.
                                            ret.state = new nodestate();
                                            ret.state.opened = true;

                                        }
                                    else
                                        {
                                            // A row without the haschildren flag gets false
                                            // directly, without querying the table for its
                                            // children.
                                            ret.children = false;
                                        }
                                }

                            hm.Add(ret);
                        }

                    // An empty child list is turned into false so that callers and
                    // CollectNodesToOpen only ever see false or a non-empty list.
                    if (hm.Count == 0)
                        {
                            return false;
                        }

                    return hm;
                }

            /// <summary>
            /// Escapes a value for a quoted filter or LIKE pattern. %, *, [ and ] are wrapped in
            /// brackets so they match literally, and a single quote is doubled. For example
            /// 50%a'b[1] becomes 50[%]a''b[[]1[]]. Other characters pass through unchanged, and a
            /// null Name throws at Name.Length.
            /// </summary>
            private static string EscapeSpecialCharacters(string Name)
                {
                    // Capacity starts at the input length; escaped characters make the result
                    // longer and the builder grows as needed.
                    StringBuilder escapedValue = new StringBuilder(Name.Length);
                    for (int i = 0; i < Name.Length; i++)
                        {
                            char currentChar = Name[i];

                            switch (currentChar)
                                {
                                    case '%':
                                    case '*':
                                    case '[':
                                    case ']':
                                            escapedValue.Append($"[{currentChar.ToString()}]");
                                        break;
                                    case '\'':
                                            escapedValue.Append("''");

                                        break;
                                    default:
                                        escapedValue.Append(currentChar);
                                        break;
                                }

                        }

                    return escapedValue.ToString();
                }


            /// <summary>
            /// Runs one query per call for the direct children of parentid under the evidence
            /// reference and returns them as flat treenode objects. Unlike GetKidsOffline it
            /// returns an empty list, not false, when nothing matches. The query has no ORDER BY,
            /// so the children come in whatever order the database returns them.
            /// </summary>
            public List<object> GetKids(int parentid, string evidenceref)
                {

                    IDBContext eddsDbContext = ConnectionHelper.Helper().GetDBContext(ConnectionHelper.Helper().GetActiveCaseID());

                    // Both values go into the statement as SQL parameters instead of being joined
                    // into its text.
                    SqlParameter refParameter = new SqlParameter("@ref", evidenceref);
                    SqlParameter parentParameter = new SqlParameter("@parent", parentid);

                    DataTable t = eddsDbContext.ExecuteSqlStatementAsDataTable(@" select 
                                                                                    nodeid,
                                                                                    parentnodeid,
                                                                                    nodename,
                                                                                    haschildren,
                                                                                    isfolder
                                                                                from 
                                                                                    eddsdbo.ForensicViewTree t
                                                                                left join 
                                                                                    eddsdbo.ForensicViewSummary s on s.ArtifactID = t.EvidenceReference
                                                                                where parentnodeid = @parent and s.EvidenceReference = @ref", new List<SqlParameter>() { refParameter, parentParameter });

                    List<object> hm = new List<object>();
                    foreach (DataRow r in t.Rows)
                        {
                            treenode ret = new treenode();
                            ret.id = r.Field<int>("nodeid");
                            ret.text = r.Field<string>("nodename");

                            if (r.Field<bool>("haschildren"))
                                {
                                    // children carries the haschildren flag, not a list, so the
                                    // client gets true or false for each node.
                                    ret.children = true;
                                }
                            else
                                {
                                    ret.children = false;
                                }

                            if(r.Field<bool>("isfolder"))
                                {
                                    ret.icon = foldericon;
                                }
                            else
                                {
                                    ret.icon = fileicon;
                                }

                            hm.Add(ret);
                        }

                    return hm;
                }
        }

        /// <summary>
        /// Serialized as the state object of a node, for example "state":{"opened":true}; only the
        /// opened flag is carried.
        /// </summary>
        [Serializable]
        public class nodestate
            {
                public bool opened;
            }

        /// <summary>
        /// Node shape for the root response. children is a real list, filled with treenode objects
        /// from GetKids, and the constructor starts it empty so it is never null.
        /// </summary>
        [Serializable]
        public class treenodeList
            {
                public nodestate state;

                public int id { get; set; }
                public string text { get; set; }
                public List<object> children { get; set; }
                public string icon { get; set; }

                /// <summary>
                /// These four properties are hidden from both JavaScriptSerializer, which MVC Json
                /// uses, and Json.NET, so they never reach the client.
                /// </summary>
                [System.Web.Script.Serialization.ScriptIgnore]
                [Newtonsoft.Json.JsonIgnore]
                public bool haschildren { get; set; }

                [System.Web.Script.Serialization.ScriptIgnore]
                [Newtonsoft.Json.JsonIgnore]
                public bool addedtotree { get; set; }

                [System.Web.Script.Serialization.ScriptIgnore]
                [Newtonsoft.Json.JsonIgnore]
                public bool matchessearch { get; set; }

                [System.Web.Script.Serialization.ScriptIgnore]
                [Newtonsoft.Json.JsonIgnore]
                public int parentnodeid { get; set; }

                public treenodeList()
                {
                    children = new List<object>();
                }


            }

    /// <summary>
    /// Node used when a whole tree is built in memory. children is either the bool false or a
    /// List&lt;treenodeListSearch&gt;; CollectNodesToOpen depends on exactly those two types.
    /// </summary>
    public class treenodeListSearch
        {
            /// <summary>
            /// Null unless GetKidsOffline or Index sets it; Json.NET writes null fields by default,
            /// so such nodes are sent with state null.
            /// </summary>
            public nodestate state;

            public int id { get; set; }
            public string text { get; set; }
            /// <summary>
            /// Declared as object so it can hold false, a haschildren flag or a nested list; the
            /// serialized value is false, true or an array.
            /// </summary>
            public object children { get; set; }
            public string icon { get; set; }

            [System.Web.Script.Serialization.ScriptIgnore]
            [Newtonsoft.Json.JsonIgnore]
            public bool haschildren { get; set; }

            [System.Web.Script.Serialization.ScriptIgnore]
            [Newtonsoft.Json.JsonIgnore]
            public bool addedtotree { get; set; }

            [System.Web.Script.Serialization.ScriptIgnore]
            [Newtonsoft.Json.JsonIgnore]
            public bool matchessearch { get; set; }

            [System.Web.Script.Serialization.ScriptIgnore]
            [Newtonsoft.Json.JsonIgnore]
            public int parentnodeid { get; set; }

            public treenodeListSearch()
                {
                    // Starts as false, the leaf marker that CollectNodesToOpen checks for.
                    children = false;
                }
        }

    /// <summary>
    /// Flat node for the one-level responses from GetKids. children is the haschildren flag, not a
    /// list, and there is no state, so these nodes are sent without an opened flag.
    /// </summary>
    [Serializable]
        public class treenode
            {
                public int id { get; set; }
                public string text { get; set; }
                public string icon { get; set; }
                public bool children { get; set; }

            }
    }
