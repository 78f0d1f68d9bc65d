/*
 * Wraps an HttpClient that sends Basic credentials to a Relativity REST service on every request.
 * DoRESTOperation is the common request path: it sends JSON with the chosen verb, checks the
 * status code for that verb and returns the reply parsed as a JObject. LoadDataTable first builds
 * the shared Choices table and resolves artifact IDs for the target object type. It then runs
 * ThreadedLoadDataRow on up to ten threads. Each thread creates an object instance by POST and
 * then fills its fields with a PUT when any plain column has data, updating shared progress
 * counters under a lock. The other methods query objects, settings, workspace names and object
 * types through the same client.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace MileNix
{
    class RelativityRESTAPI
    {
        /// <summary>
        /// Verbs DoRESTOperation can send, each mapped to one HttpClient call.
        /// </summary>
        public enum HTTPMethod { PUT, POST, GET, DELETE };
        bool LastOperationSuccessful = false;
        public string BaseAddress;
        public string RestPage;
        /// <summary>
        /// Every worker thread writes this, so after a parallel load it holds the ID from whichever
        /// row reached this step last, or 0 when parsing failed.
        /// </summary>
        public int LastCreatedArtifactID = 0;
        public string CurrentLoadingTable;
        /// <summary>
        /// Progress counters for the current LoadDataTable call, public so another thread can read
        /// them. CurrentDoneRows counts only rows that finished without an exception, so a load
        /// with failures ends below CurrentTotalRows.
        /// </summary>
        public int CurrentTotalRows = 0;
        public int CurrentDoneRows = 0;
        public string LastErrorString;
        /// <summary>
        /// Choice table built by LoadDataTable and read by the choice lookup methods, so
        /// LoadDataTable must run before them or this list is null.
        /// </summary>
        List<RelativityChoice> Choices;
        /// <summary>
        /// Lock guarding CurrentDoneRows increments; LoadDataTable creates it before any worker
        /// thread starts.
        /// </summary>
        object loadingmutex; 
        HttpClient client = new HttpClient();
        /// <summary>
        /// Validates the URL and splits it into a base address and its final path segment, kept in
        /// RestPage. Then builds the client with the headers every later request reuses.
        /// </summary>
        public RelativityRESTAPI(string RelativityUsername, string RelativtyPassword, string RelativityRESTURL)
        {
            // Any URL whose scheme is not HTTPS is refused, unless it contains one of the listed
            // hosts; the scheme check ignores case.
            if( !RelativityRESTURL.ToLower().StartsWith("https")  && !RelativityRESTURL.Contains("192.168.133.51") && !RelativityRESTURL.Contains("192.168.133.59") && !RelativityRESTURL.Contains("10.113.20.162") )
                throw new Exception("REST API URL Must be HTTPS");

            BaseAddress = RelativityRESTURL.Trim();
            // Whitespace and a trailing slash are removed so the last segment found below is the
            // service page. For example, a URL ending in "/Relativity.REST/" now ends in
            // "/Relativity.REST".
            if (BaseAddress.EndsWith("/"))
                BaseAddress = BaseAddress.Substring(0, BaseAddress.Length - 1);

            // RestPage gets that last segment ("Relativity.REST" in the example) and BaseAddress
            // keeps everything before it, including the slash, so relative request paths resolve
            // against that root.
            RestPage = BaseAddress.Substring(BaseAddress.LastIndexOf('/') + 1);
            BaseAddress = BaseAddress.Substring(0, BaseAddress.Length - RestPage.Length);

            // Basic authentication: "user:password" is encoded as ISO-8859-1 bytes, then as
            // Base64.
            var plainTextBytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(RelativityUsername + ":" + RelativtyPassword);
            var base64 = Convert.ToBase64String(plainTextBytes);

            // Replaces the field-initialized client so the base address and default headers set
            // below belong to this instance.
            client = new HttpClient();
            client.BaseAddress = new Uri(BaseAddress);
            client.DefaultRequestHeaders.Add("X-CSRF-Header", string.Empty);
            client.DefaultRequestHeaders.Add("Authorization", "Basic " + base64);

        }

        /// <summary>
        /// Linear, case-sensitive search of Choices for the first entry matching object, field and
        /// value; returns "" when none matches. An entry whose ID lookup failed still holds 0 and
        /// yields "0", not "".
        /// </summary>
        public string GetChoiceArtifactID(string ObjectTypeName, string FieldName, string ChoiceValue)
        {
            string ArtifactID = ""; 
            foreach (var C in Choices)
            {
                if (C.ObjectName == ObjectTypeName && C.FieldName == FieldName && ChoiceValue == C.Value)
                {
                    ArtifactID = C.ArtifactID.ToString();
                    break;
                }
            }
            return ArtifactID;
        }


        /// <summary>
        /// For every cached choice of ObjectTypeName, fetches the choice by its GUID within the
        /// workspace and stores the returned artifact ID. Entries of other object types are
        /// untouched. A failed request or parse is logged and leaves that entry's ArtifactID as it
        /// was, which is 0 in a freshly built list.
        /// </summary>
        public void GetArtifactIDsForChoicesForThisObject(string ObjectTypeName, string WorkspaceArtifactID)
        {
            for (int i = 0; i < Choices.Count; i++)
            {
                if (Choices[i].ObjectName == ObjectTypeName)
                {
                    try
                    {
                        string Url = "Relativity.REST/Workspace/" + WorkspaceArtifactID + "/Choice/" + Choices[i].Guid;
                        JObject Results = DoRESTOperation(Url, HTTPMethod.GET);
                        Choices[i].ArtifactID = int.Parse(Results["Artifact ID"].ToString());
                    }
                    catch (Exception)
                    {
                        Logger.log("Unable to get the artifact ID of choice " + Choices[i].Value + " for field " + ObjectTypeName + " (GUID: " + Choices[i].Guid + " )");
                    }
                }
            }

        }
        /// <summary>
        /// Builds a JSON property that links a choice field by artifact ID, for the body
        /// ThreadedLoadDataRow assembles. An unknown value is logged and returns "", which leaves
        /// the field out of the update.
        /// </summary>
        public string GetSingleChoiceJSON(string ObjectTypeName, string columnname, string value)
        {
            string ArtifactID = GetChoiceArtifactID(ObjectTypeName, columnname, value);
            if (ArtifactID == "")
            {
                Logger.log("Unable to find artid for choice value '" + value + "' in field '" + columnname + "' on object '" + ObjectTypeName + "'");
                return "";
            }
            else
            {
                // The fragment ends with a comma and newline so later properties can follow;
                // "Parent Artifact" is always appended after the columns, so this comma never
                // closes the object.
                return @"""" + columnname + @""": {
                                                ""Artifact ID"": " + ArtifactID + @"  },
";
            }
        }
        /// <summary>
        /// Loads one row: creates the instance from its identifier column, then sends the other
        /// columns in one update. Runs on a worker thread from LoadDataTable and relies on that
        /// method's Choices list and loadingmutex. Logs and returns false when any step throws,
        /// including an unsupported column type.
        /// </summary>
        public bool ThreadedLoadDataRow(ref DataTable t, DataRow r, int WorkspaceArtifactID, MappingClass map, string ObjectTypeName, string IdentifierFieldName, int EvidenceReferenceArtifactID = -1)
        {
            try
            {

                // POST that creates the instance with only its identifier; the result is null when
                // the create fails.
                string NewArtifactID = CreateNewObjectInstance(WorkspaceArtifactID.ToString(),
                    ObjectTypeName, r[IdentifierFieldName].ToString(), IdentifierFieldName);

                int.TryParse(NewArtifactID, out LastCreatedArtifactID);

                // The update body is built by string concatenation: every property fragment ends
                // in a comma, and the closing parent property below needs none.
                string JSON = @"{
                                 ""Artifact ID"": " + NewArtifactID + @",
                                 ""Artifact Type Name"": """ + ObjectTypeName + @""",";

                // Only the typed branches below set this; choice and evidence-reference fragments
                // don't, so a row whose only data is in those columns gets no PUT.
                bool anycolumnswithinfo = false;
                foreach (DataColumn col in t.Columns)
                {
                    string columnname = col.ColumnName;
                    // These three object/column pairs are choice fields: the cell text is looked
                    // up in Choices and sent as an artifact link. A null cell is looked up as "",
                    // which matches no entry, so the field is dropped.
                    if (col.ColumnName == "ItemType" && ObjectTypeName == "CFDevicesDisksVolumes")
                    {
                        JSON += GetSingleChoiceJSON(ObjectTypeName, col.ColumnName, r.IsNull(columnname) ? "" : r[columnname].ToString());
                        continue;
                    }

                    if (col.ColumnName == "Red Flag Type" && ObjectTypeName == "Forensic View Red Flag")
                    {
                        JSON += GetSingleChoiceJSON(ObjectTypeName, col.ColumnName, r.IsNull(columnname) ? "" : r[columnname].ToString());
                        continue;
                    }
                    if (col.ColumnName == "Type" && ObjectTypeName == "Forensic View Structural Integrity")
                    {
                        JSON += GetSingleChoiceJSON(ObjectTypeName, col.ColumnName, r.IsNull(columnname) ? "" : r[columnname].ToString());
                        continue;
                    }
                    // Columns skipped for specific object types are never sent in the update.
                    if( col.ColumnName == "Status" && ObjectTypeName == "Forensic View Email Differential")
                    {
                        continue;
                    }
                      
                    if (col.ColumnName == "TotalActiveSize" && ObjectTypeName == "CFDevicesDisksVolumes")
                        continue;
                    if( col.ColumnName == "Name" && ObjectTypeName == "Forensic View Summary")
                        continue;

                    // An evidence-reference column becomes a link to EvidenceReferenceArtifactID,
                    // and the cell value is ignored; the default -1 is sent as is when the caller
                    // passed none. When the identifier itself is "Evidence Reference", the column
                    // falls through to the typed handling.
                    if((col.ColumnName=="EvidenceReference" || col.ColumnName == "Evidence Reference") && IdentifierFieldName != "Evidence Reference")
                        JSON += @"""" + col.ColumnName + @""": {
                            ""Artifact ID"": " + EvidenceReferenceArtifactID.ToString() + @"  },
";
                    else if (col.DataType == typeof(string))
                    {
                        // Null, DBNull and empty strings are omitted, so they never overwrite a
                        // field with an empty value.
                        if (r[col.ColumnName] != null && r[col.ColumnName] != DBNull.Value && !String.IsNullOrEmpty(r[col.ColumnName].ToString()))
                        {
                            // JsonConvert.ToString adds the quotes and escapes the text, so
                            // quotes, backslashes and line breaks in a cell stay valid JSON.
                            JSON += "  \"" + col.ColumnName + "\": " + JsonConvert.ToString(r.Field<string>(col.ColumnName)) + " ,\r\n";
                            anycolumnswithinfo = true;
                        }
                    }
                    else if (col.DataType == typeof(int))
                    {
                        if (r[col.ColumnName] != null && r[col.ColumnName] != DBNull.Value)
                        {
                            JSON += "  \"" + col.ColumnName + "\": " + r.Field<int>(col.ColumnName).ToString() + " ,\r\n";
                            anycolumnswithinfo = true;
                        }
                    }
                    else if (col.DataType == typeof(decimal))
                    {
                        if (r[col.ColumnName] != null && r[col.ColumnName] != DBNull.Value)
                        {
                            // Invariant culture keeps a period as the decimal point: 12.5 is
                            // written 12.5 even where the local culture would write 12,5.
                            JSON += "  \"" + col.ColumnName + "\": " + r.Field<decimal>(col.ColumnName).ToString(System.Globalization.CultureInfo.InvariantCulture) + " ,\r\n";
                            anycolumnswithinfo = true;
                        }
                    }
                    else if (col.DataType == typeof(Int64))
                    {
                        if (r[col.ColumnName] != null && r[col.ColumnName] != DBNull.Value)
                        {
                            JSON += "  \"" + col.ColumnName + "\": " + r.Field<Int64>(col.ColumnName).ToString() + " ,\r\n";
                            anycolumnswithinfo = true;
                        }
                    }
                    else if (col.DataType == typeof(DateTime))
                    {
                        if (r[col.ColumnName] != null && r[col.ColumnName] != DBNull.Value)
                        {
                            // Dates are sent as quoted text to the second (year-month-day, a
                            // literal T, then hours:minutes:seconds), with no time zone and no
                            // fractional seconds.
                            JSON += "  \"" + col.ColumnName + "\": \"" + r.Field<DateTime>(col.ColumnName).ToString("yyyy-MM-ddTHH:mm:ss") + "\" ,\r\n";
                            anycolumnswithinfo = true;
                        }
                    }
                    else if (col.DataType == typeof(bool))
                    {
                        if (r[col.ColumnName] != null && r[col.ColumnName] != DBNull.Value)
                        {
                            // Booleans are written as lowercase JSON literals rather than .NET's
                            // "True"/"False".
                            JSON += "  \"" + col.ColumnName + "\": " + (r.Field<bool>(col.ColumnName) ? "true" : "false") + " ,\r\n";
                            anycolumnswithinfo = true;
                        }
                    }
                    else throw new Exception("Error 217: Invalid type passed for loading");
                }

                // Parent Artifact goes last and has no trailing comma, so every earlier fragment's
                // comma is followed by a property.
                JSON += @" ""Parent Artifact"": { ""Artifact ID"": " + WorkspaceArtifactID.ToString() + @" }";

                if(JSON.EndsWith(",\r\n"))
                    JSON = JSON.Substring(0, JSON.Length - 3);

                JSON += @" }";

                if (anycolumnswithinfo)
                {
                    // Spaces in the object type name are percent-encoded in the path; the PUT
                    // targets the instance just created.
                    string URL = "Relativity.REST/Workspace/" + WorkspaceArtifactID.ToString() + "/" + ObjectTypeName.Replace(" ", "%20") + "/" + NewArtifactID;
                    DoRESTOperation(URL, HTTPMethod.PUT, JSON);
                }


                // Counting under the lock keeps concurrent increments from being lost. This line
                // is reached only when nothing above threw.
                lock (loadingmutex)
                {
                    CurrentDoneRows++;
                }
            }
            catch (Exception ex)
            {
                Logger.log("Error in threaded REST API Request: " + ex.Message);
                return false;
            }
            return true;
        }



        /// <summary>
        /// Loads every row of t as a new instance of ObjectTypeName, with at most ten
        /// ThreadedLoadDataRow threads at once, and returns after all have finished. Returns true
        /// even when rows fail, because workers catch and log their own errors. Returns false only
        /// when this method itself throws.
        /// </summary>
        public bool LoadDataTable(int WorkspaceArtifactID, DataTable t, MappingClass map, string ObjectTypeName, string IdentifierFieldName, int EvidenceReferenceArtifactID = -1)
        {
            // Rebuilds the fixed choice table on every call, listing value and GUID by object type
            // and field; artifact IDs are resolved next, for ObjectTypeName only.
            Choices = new List<RelativityChoice>();
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Red Flag", FieldName = "Red Flag Type", Value = "Collection Flags", Guid = "C6C1C9AC-796D-430E-A06F-840AF97185AE" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Red Flag", FieldName = "Red Flag Type", Value = "Encryption", Guid = "28909034-6992-48D1-B705-ECBAB2147C24" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Red Flag", FieldName = "Red Flag Type", Value = "Analysis Integrity", Guid = "E0625F33-6865-4966-91A4-5BA56AC76172" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Red Flag", FieldName = "Red Flag Type", Value = "Mobile Backup", Guid = "79E84164-9DC5-4864-A49D-1B697D5908E9" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Red Flag", FieldName = "Red Flag Type", Value = "Profile Integrity", Guid = "7EE4AE25-FE38-4932-86C7-2D76C919F5C8" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Red Flag", FieldName = "Red Flag Type", Value = "Outlook Integrity", Guid = "19119874-5270-4F75-AB8B-25805C00FC8A" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Red Flag", FieldName = "Red Flag Type", Value = "System Integrity", Guid = "88270185-3A24-42E2-8AD3-CA9F14F3DD74" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Red Flag", FieldName = "Red Flag Type", Value = "Data Destruction", Guid = "E28DBC0C-A6C2-47C8-9C86-D87CF2D2ABED" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Red Flag", FieldName = "Red Flag Type", Value = "access_databases", Guid = "BFECD3CA-DBEB-49F7-99D8-D5FB8E9DB5FC" });

            Choices.Add(new RelativityChoice { ObjectName = "CFDevicesDisksVolumes", FieldName = "ItemType", Value = "Device", Guid = "C6C1B963-5041-43C9-BE6A-035015671C44" });
            Choices.Add(new RelativityChoice { ObjectName = "CFDevicesDisksVolumes", FieldName = "ItemType", Value = "Disk", Guid = "106A5526-69C3-458A-9670-9D4F8AA7F8F7" });
            Choices.Add(new RelativityChoice { ObjectName = "CFDevicesDisksVolumes", FieldName = "ItemType", Value = "Volume", Guid = "4F673D21-63EB-410A-A93B-4B0944D36A5F" });

            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Structural Integrity", FieldName = "Type", Value = "Filesystem", Guid = "611E0CF1-981B-4EB6-9D96-02E0BADDF699" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Structural Integrity", FieldName = "Type", Value = "Mail", Guid = "919E7FDF-098D-4658-8593-C4C1A1F6C33F" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Structural Integrity", FieldName = "Type", Value = "Disk", Guid = "EF3A97FF-BB2F-4F9C-8E70-04A4DB15F546" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Structural Integrity", FieldName = "Type", Value = "Volume", Guid = "7FDDBD57-0FE4-4FBF-BE76-263A6BB35ED3" });
            Choices.Add(new RelativityChoice { ObjectName = "Forensic View Structural Integrity", FieldName = "Type", Value = "User Profile", Guid = "84DA2868-18F4-44C3-8C11-3CCC23704EEC" });


            GetArtifactIDsForChoicesForThisObject(ObjectTypeName, WorkspaceArtifactID.ToString());

            List<Thread> Threads = new List<Thread>();
            int MaxThreads = 10;
            // Created before any worker starts, because every worker locks on it after its row
            // succeeds.
            loadingmutex = new object();


            try
            {

                CurrentLoadingTable = ObjectTypeName;
                // Reset before starting so progress reflects only this table.
                CurrentTotalRows = t.Rows.Count;
                CurrentDoneRows = 0;
                foreach (DataRow r in t.Rows)
                {
                    // Throttle: while ten threads are running, poll every 5 ms and drop finished
                    // threads until a slot frees. For 25 rows, rows 1 to 10 start at once and row
                    // 11 waits for the first of them to end.
                    while (Threads.Count >= MaxThreads)
                    {
                        // Walking backwards lets RemoveAt run without shifting entries not yet
                        // visited.
                        for (int i = Threads.Count - 1; i >= 0; i--)
                        {
                            if (Threads[i] != null)
                                if (!Threads[i].IsAlive)
                                    Threads.RemoveAt(i);

                        }
                        System.Threading.Thread.Sleep(5);
                    }
                    // The foreach variable r is a new variable on every iteration, so each
                    // thread's lambda captures its own row.
                    Thread newThread = new Thread(() => ThreadedLoadDataRow(ref t, r, WorkspaceArtifactID, map, ObjectTypeName, IdentifierFieldName, EvidenceReferenceArtifactID));
                    newThread.Start();
                    Threads.Add(newThread);

                    // A 5 ms pause after every start spaces out the requests.
                    System.Threading.Thread.Sleep(5);
                }

                // Waits for the remaining threads with the same polling, so the method returns
                // only after every row has been attempted.
                while (Threads.Count > 0)
                {
                    for (int i = Threads.Count - 1; i >= 0; i--)
                    {
                        if (Threads[i] != null)
                            if (!Threads[i].IsAlive)
                                Threads.RemoveAt(i);
                    }
                    System.Threading.Thread.Sleep(5);
                }

                return true;

            }
            catch (Exception ex)
            {
                // The error text is kept in LastErrorString for the caller instead of being
                // rethrown.
                LastErrorString = "Error: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Marks an existing instance as fully loaded with a PUT that sets isLoadingComplete to
        /// true; request failures from DoRESTOperation reach the caller.
        /// </summary>
        public void MarkLoadingComplete(int workspaceid, int evidenceartid, string artifactypename)
        {
            string JSON = @"{
                                 ""Artifact ID"": " + evidenceartid.ToString() + @",
                                 ""Artifact Type Name"": """ + artifactypename + @""","; 
            JSON += @" ""Parent Artifact"": { ""Artifact ID"": " + workspaceid.ToString() + @" }," ;

            JSON += @"  ""isLoadingComplete"": true               }";

            string URL = "Relativity.REST/Workspace/" + workspaceid.ToString() + "/" + artifactypename.Replace(" ", "%20") + "/" + evidenceartid.ToString();
            DoRESTOperation(URL, HTTPMethod.PUT, JSON);
        }
        /// <summary>
        /// True when the query reports at least one instance whose field equals value; query
        /// exceptions reach the caller.
        /// </summary>
        public bool DoesRDOExist(int workspaceid, string objectname, string fieldname, string value)
        {
            JObject Results = QueryForRDO(workspaceid, objectname, fieldname, value);

            int count = (int)Results["TotalResultCount"];

            if (count > 0)
                return true;
            else return false;
        }
        /// <summary>
        /// Queries instances of objectname where fieldname equals value. pagesize=1 limits the
        /// returned results to one, while TotalResultCount still reports every match. Field and
        /// value go into the condition between single quotes, exactly as given.
        /// </summary>
        public JObject QueryForRDO(int workspaceid, string objectname, string fieldname, string value)
        {
            string URL = RestPage + "/Workspace/" + workspaceid.ToString() + "/" + objectname.Replace(" ", "%20") + "/QueryResult?pagesize=1";
            string CommandJSON = @"{
                                 ""condition"":"" '" + fieldname + @"' == '" + value + @"'"",
                                 ""fields"":[""*""]
                                }";
            return DoRESTOperation(URL, HTTPMethod.POST, CommandJSON);
        }

        /// <summary>
        /// Sends json with the chosen verb and blocks on each task's Result. Then checks the status
        /// and returns the body parsed as a JObject. Rejected statuses and unparsable bodies both
        /// throw an Exception whose message starts "Query failed".
        /// </summary>
        public JObject DoRESTOperation(string URL, HTTPMethod method, string json = "")
        {
            // The body is built for every verb, but only POST and PUT send it.
            StringContent jsonBody = new StringContent(json, Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;

            if (method == HTTPMethod.POST)
                response = client.PostAsync(URL, jsonBody).Result;

            if (method == HTTPMethod.PUT)
                response = client.PutAsync(URL, jsonBody).Result;

            if (method == HTTPMethod.DELETE)
                response = client.DeleteAsync(URL).Result;

            if (method == HTTPMethod.GET)
                response = client.GetAsync(URL).Result;

            // Reading Result blocks the calling thread until the whole body has arrived.
            string result = response.Content.ReadAsStringAsync().Result;
            LastOperationSuccessful = false;
            // Accepted statuses are 201 Created or 200 OK for POST and 200 OK for PUT, GET and
            // DELETE; any other status throws below. A PUT answered with 204 fails: it isn't 200
            // for PUT and fails the fallback 200 check.
            if (method == HTTPMethod.POST && HttpStatusCode.Created == response.StatusCode)
                LastOperationSuccessful = true;
            else if (method == HTTPMethod.PUT && HttpStatusCode.OK == response.StatusCode)
                LastOperationSuccessful = true;
            else if (HttpStatusCode.OK != response.StatusCode)
            {
                LastOperationSuccessful = false;
                throw new Exception("Query failed " + response.StatusCode.ToString());
            }

            // An empty or non-JSON body fails here even after an accepted status.
            try
            {
                return JObject.Parse(result);
            }
            catch (Exception ex)
            {
                throw new Exception("Query failed " + ex.Message);
            }

        }
        /// <summary>
        /// Creates an instance with only its identifier and parent workspace, then returns its
        /// artifact ID as text, read from the first element of "Results" in the reply. Any failure
        /// returns null instead of throwing, including an error status or a reply without that
        /// shape.
        /// </summary>
        public string CreateNewObjectInstance(string WorkspaceArtifactID, string ObjectTypeName, string NewIdentifierValue, string IdentifierFieldName = "Name")
        {

            string URL = "Relativity.REST/Workspace/" + WorkspaceArtifactID + "/" + ObjectTypeName.Replace(" ", "%20");

            // The identifier value goes through JsonConvert.ToString, so it is quoted and escaped;
            // the field name and object type are inserted unchanged.
            string CommandJSON = @"{
                                             ""Artifact Type Name"": """ + ObjectTypeName + @""",
                                             """ + IdentifierFieldName + @""": " + JsonConvert.ToString(NewIdentifierValue) + @",
                                             ""Parent Artifact"": { ""Artifact ID"": " + WorkspaceArtifactID + @" }
                                        }" ;
            try
            {
                JObject Results = DoRESTOperation(URL, HTTPMethod.POST, CommandJSON);

                return Results["Results"].First["ArtifactID"].ToString();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sends one query per requested setting to the configuration object, matching on Setting
        /// Name. The keys of SettingNames are the names to fetch; the values are defaults, used
        /// here only in the log message. A setting that fails is left out of the result so the
        /// caller can fall back to its default. Returns null only when the outer loop itself
        /// throws.
        /// </summary>
        internal Dictionary<string, string> GetConfigSettings(int workspaceid, Dictionary<string, string> SettingNames)
        {
            try
            {
                string objectname = "Forensic View Configuration";
                Dictionary<string, string> Results = new Dictionary<string, string>();

                foreach (string setting in SettingNames.Keys)
                {
                    try
                    {
                        string URL = RestPage + "/Workspace/" + workspaceid.ToString() + "/" + objectname.Replace(" ", "%20") + "/QueryResult?pagesize=1";
                        string CommandJSON = @"{
                                 ""condition"":"" 'Setting Name' == '" + setting + @"'"",
                                 ""fields"":[""Value""]
                                }";
                        JObject Ret = DoRESTOperation(URL, HTTPMethod.POST, CommandJSON);

                        // Takes the first result's Value; a query with no results throws here and
                        // counts as a failure for this setting.
                        Results.Add(setting, Ret["Results"].First["Value"].ToString());
                    }
                    catch (Exception)
                    {
                        Logger.log("Error getting setting named '" + setting + "' from Relativity. Default will be used (" + SettingNames[setting] + ")");
                    }
                }
                return Results;
            }
            catch (Exception)
            {
                Logger.log("Error getting config settings from Relativity");
                return null;
            }
        }

        /// <summary>
        /// This function extracts the value of the instance setting from Relativity
        /// If there is an error (such as the instance setting does not exist, or the value is empty), the empty string is returned
        /// </summary>
        /// <param name="InstanceSettingName">The name of the instance setting we are interested in retrieving from Relativity</param>
        /// <returns>The Value of the instance setting, empty string on failure</returns>
        internal string GetInstanceSetting(string InstanceSettingName)
        {
            try
            {                
                // Query body: the InstanceSetting object type, only its Value field, matched by
                // Name, first 100 results.
                string CommandJSON = @"
                            {
	                            ""Request"":{
                                    ""ObjectType"":{
                                            ""Name"":""InstanceSetting""
                                        },
		                            ""fields"":[
			                            {
				                            ""Name"":""Value""
                                        }
		                            ],
		                            ""condition"":""'Name' == '" + InstanceSettingName + @"'""
                                },
	                            ""start"":0,
	                            ""length"":100
                            }";

                // Workspace -1 addresses the instance level rather than a particular workspace.
                string URL = RestPage + "/api/Relativity.Objects/workspace/-1/object/query";

                // Sets TLS 1.2 on the process-wide ServicePointManager when the base address is
                // HTTPS, so it affects every later connection in the process, not only this
                // client.
                if (client.BaseAddress.ToString().ToLower().StartsWith("https"))
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                JObject Ret = DoRESTOperation(URL, HTTPMethod.POST, CommandJSON);

                // Exactly one match is required; zero or several matches return "" rather than
                // picking one.
                if (1!=Ret["TotalCount"].ToObject<int>())
                    return "";

                // Value of the single requested field on the single match.
                return Ret["Objects"][0]["FieldValues"][0]["Value"].ToString();
            }
            catch (Exception)
            {
                try
                {
                    Logger.log("Failed to retrieve the instance setting " + InstanceSettingName);
                }
                catch
                {
                    //Ignore exceptions in logging as this function is sometimes used to initialize the log location!
                }
                return "";
            }
        }



        /// <summary>
        /// Maps workspace artifact IDs to their text identifiers, following NextPage links
        /// recursively until a reply has none or it is null. Request failures propagate. A
        /// duplicate ID across pages makes Dictionary.Add throw.
        /// </summary>
        internal Dictionary<int, string> GetWorkspaceNames(string url = "")
        {
            // The first call posts to the workspace query. Later calls get the NextPage URL with
            // BaseAddress removed, so it resolves against the client's base address.
            if (url == "")
                url = RestPage + "/Relativity/Workspace/QueryResult";
            else url = url.Replace(BaseAddress, "");
            JObject Ret = DoRESTOperation(url, HTTPMethod.POST, "");
            Dictionary<int, string> map = new Dictionary<int, string>();
            foreach (JObject o in Ret["Results"])
            {
                map.Add(o["Artifact ID"].Value<int>(), o["Relativity Text Identifier"].Value<string>());
            }

            // ContainsKey covers replies without paging, and a null NextPage marks the last page.
            if ((Ret.ContainsKey("NextPage") && (Ret["NextPage"].Type != JTokenType.Null)))
            {
                foreach (KeyValuePair<int, string> kp in GetWorkspaceNames(Ret["NextPage"].Value<string>()))
                {
                    map.Add(kp.Key, kp.Value);
                }
            }

            return map;
        }

        /// <summary>
        /// True only when a GET for the object type with this fixed GUID in the workspace returns
        /// 200 OK. Any other status returns false, and so does an exception, which is also logged.
        /// The client is called directly so that non-OK statuses return false rather than throwing
        /// as in DoRESTOperation.
        /// </summary>
        internal bool HasAFVInstalled(int selectedWorkspaceArtifactID)
        {
            try
            {

                string URL = RestPage + "/Workspace/" + selectedWorkspaceArtifactID.ToString() + "/Object%20Type/E2572FC8-68B2-4559-BFD5-3F403B332635";
                HttpResponseMessage response = client.GetAsync(URL).Result;
                string result = response.Content.ReadAsStringAsync().Result;
                if (System.Net.HttpStatusCode.OK == response.StatusCode)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                Logger.log("Unable to determine if AFV is installed in the chosen workspace: " + ex.Message);
                return false;
            }
        }
    }
}
