using System;
using System.Globalization;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace MileNix
{
    /// <summary>
    /// One load from sign-in to loading complete, in the order the classes expect: sign in, pick a
    /// workspace, refuse a loaded evidence reference, read the export, build the tree, stamp and
    /// convert, upload the summary first, then the other tables, then mark loading complete.
    /// </summary>
    class Loader
    {
        public const string SummaryObjectName = "Forensic View Summary";
        public const string SummaryTable = "EvidenceInformation";

        public RelativityRESTAPI Rest;
        public RelativityImportClass Import;
        public int WorkspaceArtifactID;
        public string CurrentTable = "";
        public int TablesDone = 0;
        public int TablesTotal = 0;

        /// <summary>
        /// Signs in with the details and returns the workspaces, or null when sign-in fails. The REST
        /// client is made in both modes: only it can query, refuse duplicates and mark completion.
        /// </summary>
        public Dictionary<int, string> SignIn(RelativityDetails details)
        {
            try
            {
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                string password = Encoding.UTF8.GetString(ProtectedData.Unprotect(details.Password_Encrypted, details.Entropy, DataProtectionScope.CurrentUser));
                Rest = new RelativityRESTAPI(details.Username, password, details.RESTAPIURL);
                Import = null;
                if (details.UseImportAPI)
                {
                    Import = new RelativityImportClass(details);
                    return Import.Login() ? Import.GetWorkspaceNames() : null;
                }
                return Rest.GetWorkspaceNames();
            }
            catch (Exception ex)
            {
                Logger.log("Could not sign in to the platform: " + ex.Message);
                return null;
            }
        }

        /// <summary>Selects the workspace and tells whether the application is installed in it.</summary>
        public bool SelectWorkspace(int workspaceArtifactID)
        {
            WorkspaceArtifactID = workspaceArtifactID;
            if (Import == null)
                return Rest.HasAFVInstalled(workspaceArtifactID);
            Import.SetWorkspace(workspaceArtifactID);
            return Import.HasAFVInstalled();
        }

        /// <summary>
        /// Reads an export folder: one file "&lt;table key&gt;.tsv" per table, first line the field
        /// names, second line the type tags, then one row per line. The summary row is made from the
        /// evidence details when the export has none. Returns the tables ready to upload.
        /// </summary>
        public DataStorageClass ReadExport(string folder, EvidenceDetailsClass ev)
        {
            DataStorageClass ds = new DataStorageClass();
            foreach (string file in Directory.GetFiles(folder, "*.tsv").OrderBy(f => f, StringComparer.Ordinal))
            {
                string table = Path.GetFileNameWithoutExtension(file);
                string[] lines = File.ReadAllLines(file, Encoding.UTF8);
                if (lines.Length < 2)
                {
                    Logger.log("The file " + Path.GetFileName(file) + " has no field names and type line");
                    continue;
                }
                int received = 0, rows = 0;
                for (int i = 2; i < lines.Length; i++)
                {
                    if (lines[i].Length == 0) continue;
                    rows++;
                    if (ds.ReceiveTabbedData(ev, table, lines[0], lines[i], lines[1])) received++;
                }
                Logger.log("Read " + received + " of " + rows + " rows for table " + table);
            }

            if (ds.DataTables[SummaryTable].Rows.Count == 0)
                ds.ReceiveTabbedData(ev, SummaryTable, "CustodianReference\tCustodianFirstName\tCustodianLastName\tDateAcquired\tDataDate",
                    string.Join("\t", ev.CustodianReference ?? "", ev.CustodianFirstName, ev.CustodianSurname,
                        ev.DateAcquired.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), ev.DataDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)),
                    "string\tstring\tstring\tdate\tdate");

            // The tree's root is the evidence item itself, node 0; each exported path hangs below it.
            ds.RootTreeEntry = new TreeEntry(ev.EvidenceReference, 0, true);
            foreach (DataRow r in ds.DataTables["CFED"].Rows)
                if (!r.IsNull("FullPath") && r["FullPath"].ToString() != "")
                    ds.addToTree(ref ds.RootTreeEntry, r["FullPath"].ToString(), !r.IsNull("isFolder") && (int)r["isFolder"] >= 1);
            ds.TreeToTable(ref ds.RootTreeEntry);

            ds.PopulateStandardColumns(ev.EvidenceReference);
            ds.ConvertTablesForRelativity();
            return ds;
        }

        /// <summary>
        /// Loads the export folder as one evidence item into the selected workspace. Returns false
        /// when the evidence reference is already loaded or the summary could not be created.
        /// </summary>
        public bool Load(string folder, EvidenceDetailsClass ev)
        {
            if (string.IsNullOrWhiteSpace(ev.EvidenceReference))
            {
                Logger.log("An evidence reference is needed");
                return false;
            }
            if (Rest.DoesRDOExist(WorkspaceArtifactID, SummaryObjectName, "Evidence Reference", ev.EvidenceReference))
            {
                Logger.log("Evidence reference " + ev.EvidenceReference + " is already loaded in this workspace");
                return false;
            }

            DataStorageClass ds = ReadExport(folder, ev);
            TablesTotal = ds.DataTables.Count;
            TablesDone = 0;

            CurrentTable = SummaryObjectName;
            int evidenceArtifactID;
            if (Import != null)
            {
                if (!Import.LoadDataTable(ds.DataTables[SummaryTable], SummaryObjectName, "Evidence Reference"))
                    return false;
                JObject found = Rest.QueryForRDO(WorkspaceArtifactID, SummaryObjectName, "Evidence Reference", ev.EvidenceReference);
                evidenceArtifactID = found["Results"].First["Artifact ID"].Value<int>();
            }
            else
            {
                Rest.LoadDataTable(WorkspaceArtifactID, ds.DataTables[SummaryTable], null, SummaryObjectName, "Evidence Reference");
                evidenceArtifactID = Rest.LastCreatedArtifactID;
                if (evidenceArtifactID <= 0)
                {
                    Logger.log("The evidence summary could not be created");
                    return false;
                }
            }
            TablesDone++;

            bool allLoaded = true;
            foreach (KeyValuePair<string, DataTable> t in ds.DataTables)
            {
                if (t.Key == SummaryTable) continue;
                MappingClass map = ds.Mappings.Find(m => m.OriginalTableName == t.Key);
                CurrentTable = map != null ? map.RelativityObjectName : t.Key;
                if (Import != null)
                    allLoaded &= Import.LoadDataTable(t.Value, CurrentTable, DataStorageClass.IdentifierColumnName);
                else
                    allLoaded &= Rest.LoadDataTable(WorkspaceArtifactID, t.Value, map, CurrentTable, DataStorageClass.IdentifierColumnName, evidenceArtifactID);
                TablesDone++;
            }

            if (!allLoaded)
            {
                Logger.log("Some tables did not load; evidence " + ev.EvidenceReference + " is not marked as loaded");
                return false;
            }
            Rest.MarkLoadingComplete(WorkspaceArtifactID, evidenceArtifactID, SummaryObjectName);
            Logger.log("Evidence " + ev.EvidenceReference + " loaded and marked complete");
            return true;
        }
    }
}
