/*
 * Runs as a scheduled agent. Each run checks a licence, finds every workspace where an application
 * named "DalteNix" is installed, and processes each one in turn. For each workspace it first makes
 * sure default configuration settings exist. It then rebuilds at-risk device records from
 * link-file and network-drive data, and runs one-time forensic checks on evidence whose loading
 * has finished, writing findings as red flag objects. Last, it shows or hides data tabs and writes
 * per-evidence red flag counts back to the summary table. Data is read with SQL through each
 * workspace's database context and objects are created through an RSAPI proxy under the System
 * identity. Most errors are reported with RaiseMessage and swallowed, so one failing step or
 * workspace does not stop the rest.
 */
using kCura.Agent.CustomAttributes;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;
using kCura.Relativity.Client.Repositories;
using Relativity.API;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Field = kCura.Relativity.Client.DTOs.Field;

namespace daltenix_agent
{
    /// <summary>
    /// The Name and Guid attributes register this class as an agent with the platform; Execute is
    /// the entry point called on each scheduled run.
    /// </summary>
    [Name("DalteNix Agent")]
    [Guid("75A1133C-0BAA-49EB-B924-DA46C2792E84")]
    public class DalteNixAgentClass : kCura.Agent.AgentBase
    {
        /// <summary>
        /// Artifact type GUID of the red flag objects: CreateRedFlag tags new flags with it, and
        /// RecalculateRedFlagCounts passes it to GetNonIgnoredFlags to read them back.
        /// </summary>
        public const string RedFlagArtifactTypeGUID = "7b8e5814-a4e9-4e14-833e-0f05c7d75f4d";
        /// <summary>
        /// Object type of the per-evidence summary records. Red flags and at-risk devices point at
        /// a summary through an Evidence Reference field built from this GUID and the summary's
        /// artifact ID.
        /// </summary>
        public const string ForensicViewSummaryArtifactTypeGUID = "e2572fc8-68b2-4559-bfd5-3f403b332635";
        /// <summary>
        /// GUID of the single-choice Red Flag Type field. GetNonIgnoredFlags requests it in its
        /// query, and Create_Workspace_Choice reads it to find the choice list when a new flag type
        /// has to be added.
        /// </summary>
        public const string RedFlagTypeFieldGuid = "a4cc21e5-a19f-4633-80d3-bea7065f2f45";
        /// <summary>
        /// Artifact type GUID given to each at-risk device record created by CreateMissingDevice.
        /// </summary>
        public const string AtRiskDevicesArtifactTypeGuid = "64405401-bc88-4f4d-b8fb-dadc00879e3d";
        public const bool DEBUG = false;
        /// <summary>
        /// Name reported to the agent framework; it matches the Name attribute on the class.
        /// </summary>
        public override string Name => "DalteNix Agent";

        public override void Execute()
        {
            //Licensing check
            string outErr = "";
            // A failed licence check is retried once after a one-second pause, so a single
            // transient failure does not end the run. On a second failure no workspace is touched.
            if (!AFVLic.ValidateLicence(Helper, out outErr))
            {
                System.Threading.Thread.Sleep(1000);
                if (!AFVLic.ValidateLicence(Helper, out outErr))
                {
                    // RaiseError takes a short message and a detail text. The run ends here
                    // without processing any workspace.
                    RaiseError("AFV Licence is not valid. See DalteNix Licence Agent for details " + outErr, "The licence is invalid, has expired or you have exceeded your workspace cap. " + outErr);
                    return;
                }

            }


            //1. Get our workspaces
            RaiseMessage("Running", 1);
            // Only workspaces where an application named exactly "DalteNix" is installed come
            // back; see QueryWorkspacesforApp.
            List<WorkspaceResult> wsps = GetAFVWorkspaces("DalteNix");

            string txt = "";

            //2. Go through each workspace           
            foreach (WorkspaceResult result in wsps)
            {
                try
                {
                    // Any exception escaping ProcessWorkspace lands in the catch below. The
                    // workspace name is appended to the status text and the loop moves on to the
                    // next workspace.
                    ProcessWorkspace(result.ArtifactID);
                }
                catch
                {
                    txt = txt + "Error processing workspace " + result.Name;
                }

            }

            // If any workspace failed, the collected error text is raised in place of the usual
            // "Waiting" status.
            if (!string.IsNullOrWhiteSpace(txt))
            {
                RaiseMessage(txt, 1);
            }
            else
            {
                RaiseMessage("Waiting", 1);
            }
        }

        /// <summary>
        /// The order of the steps matters. Configuration is read first, and missing settings are
        /// created, because later steps take it as input. Red flag counts are recalculated last so
        /// they include flags just created by the post-load analysis. The steps that take a
        /// database context share this one.
        /// </summary>
        private void ProcessWorkspace(int workspace)
        {
            IDBContext thisDBContext = Helper.GetDBContext(workspace);

            WorkspaceConfiguration wsc = CheckAndGetWorkspaceConfiguration(workspace, thisDBContext);

            RecalculateMissingDevices(workspace, thisDBContext);

            RunPostLoadAnalysis(workspace, thisDBContext, wsc);

            ShowOrHideAdminTabs(workspace, thisDBContext, wsc);

            RecalculateRedFlagCounts(workspace, thisDBContext, wsc);
        }


        /// <summary>
        /// Rebuilds the flag counts of every summary row from the red flag objects. Each evidence
        /// ID gets an update, including ones with no flags, whose counts are written back as zeros.
        /// </summary>
        private void RecalculateRedFlagCounts(int workspace, IDBContext thisDBContext, WorkspaceConfiguration wsc)
        {
            try
            {
                // Maps each evidence artifact ID to its flag type names. If the query fails this
                // is null, and the ContainsKey call below then throws into the outer catch on the
                // first evidence row, so no counts are written in that run.
                Dictionary<int, List<string>> AllFlags = GetNonIgnoredFlags(workspace, RedFlagArtifactTypeGUID);

                // Get all evidence ids
                List<int> ArtIDs = null;
                try
                {
                    // Exceptions from the summary query are reported with their own code (82) and
                    // stop the recalculation before any row is updated.
                    ArtIDs = GetEvidenceArtIDs(workspace);
                }
                catch (Exception e)
                {
                    RaiseMessage("Error getting summary data (82)", 1);
                    return;
                }

                if (ArtIDs == null)
                {
                    RaiseMessage("Error getting summary data (888)", 1);
                    return;
                }

                foreach (int evidenceArtifactID in ArtIDs)
                {
                    int ProfileIntegrity = 0;
                    int OutlookIntegrity = 0;
                    int RedFlags = 0;
                    int SystemIntegrity = 0;
                    int OtherFlags = 0;

                    if (AllFlags.ContainsKey(evidenceArtifactID))
                    {
                        // Matching is exact and case-sensitive. Three named types are counted
                        // separately, and every other type goes into OtherFlags, including the
                        // empty type of a flag with no choice set. RedFlags is the total. Example:
                        // Profile Integrity, Data Destruction and Profile Integrity give
                        // ProfileIntegrity 2, OtherFlags 1 and RedFlags 3.
                        ProfileIntegrity = AllFlags[evidenceArtifactID].FindAll(x => x == "Profile Integrity").Count;
                        OutlookIntegrity = AllFlags[evidenceArtifactID].FindAll(x => x == "Outlook Integrity").Count;
                        SystemIntegrity = AllFlags[evidenceArtifactID].FindAll(x => x == "System Integrity").Count;

                        OtherFlags = AllFlags[evidenceArtifactID].FindAll(x => x != "Profile Integrity" && x != "Outlook Integrity" && x != "System Integrity").Count;

                        RedFlags = AllFlags[evidenceArtifactID].Count;
                    }

                    // This is called once per evidence row. UpdateSummaryCounts catches its own
                    // errors, so one failed update does not stop the others.
                    UpdateSummaryCounts(workspace, evidenceArtifactID, ProfileIntegrity, OutlookIntegrity, SystemIntegrity, OtherFlags, RedFlags);
                }

            }
            catch (Exception e)
            {
                RaiseMessage("Error recalculating red flag counts", 1);
                return;
            }

        }



        /// <summary>
        /// Returns the artifact ID of every row in the summary table, using its own database
        /// context opened from the workspace ID. An empty table gives an empty list.
        /// </summary>
        public List<int> GetEvidenceArtIDs(int workspace)
        {
            //Create our sql command.
            IDBContext thisDBContext = Helper.GetDBContext(workspace);
            string sql = @"select artifactid from eddsdbo.ForensicViewSummary";

            List<int> Ids = new List<int>();

            foreach (DataRow dr in thisDBContext.ExecuteSqlStatementAsDataTable(sql).Rows)
            {
                Ids.Add(dr.Field<int>("artifactid"));
            }

            return Ids;

        }


        /// <summary>
        /// Writes the five counts to one summary row matched by artifact ID. If no row has that ID,
        /// zero rows are updated and no error is raised. Failures are reported and swallowed.
        /// </summary>
        public void UpdateSummaryCounts(int workspace, int SummaryArtifactID, int ProfileIntegrityFlagCount, int OutlookIntegrityFlagCount, int SystemIntegrityFlagCount, int OtherFlags, int RedFlags)
        {
            //Update our sql table with some basic counts
            try
            {
                IDBContext thisDBContext = Helper.GetDBContext(workspace);
                // Parameter names pair with the SQL below by name, not by position: @rfp is
                // profile, @rfs is system, @rfo is Outlook, and @ref selects the row.
                SqlParameter par1 = new SqlParameter("@ref", SummaryArtifactID);
                SqlParameter par2 = new SqlParameter("@rf", RedFlags);
                SqlParameter par3 = new SqlParameter("@rfp", ProfileIntegrityFlagCount);
                SqlParameter par4 = new SqlParameter("@rfs", SystemIntegrityFlagCount);
                SqlParameter par5 = new SqlParameter("@rfo", OutlookIntegrityFlagCount);
                SqlParameter par6 = new SqlParameter("@rfother", OtherFlags);

                string sql = @"update eddsdbo.ForensicViewSummary set 
                                        RedFlags = @rf,
                                        ProfileIntegrity = @rfp,
                                        SystemIntegrity = @rfs,
                                        OutlookIntegrity = @rfo,
                                        OtherFlags = @rfother
                                   where artifactid = @ref ";


                thisDBContext.ExecuteNonQuerySQLStatement(sql, new List<SqlParameter>() { par1, par2, par3, par4, par5, par6 });
            }
            catch (Exception e)
            {
                RaiseMessage("Error updating Summary table", 1);
                return;
            }

        }

        /// <summary>
        /// Counts how many keys of Flags appear in GroupMembers, then removes those keys from the
        /// same dictionary, so they are gone when it returns. Example: with Flags keys a, b, c and
        /// group b, c, d, it returns 2 and leaves only a. Duplicates in GroupMembers cannot raise
        /// the count, because the count walks the dictionary keys.
        /// </summary>
        public int CountRedFlagsAndRemove(ref Dictionary<string, int> Flags, List<string> GroupMembers)
        {
            int count = 0;

            foreach (KeyValuePair<string, int> pair in Flags)
            {
                if (GroupMembers.Contains(pair.Key))
                {
                    count = count + 1;
                }
            }

            foreach (string s in GroupMembers)
            {
                if (Flags.ContainsKey(s))
                {
                    Flags.Remove(s);
                }
            }

            return count;
        }

        /// <summary>
        /// Sets Visible to 1 or 0 on a fixed list of tabs by name, directly in the tab table,
        /// following the Show Admin Tabs setting. Only the literal "0" or "1", chosen from the
        /// boolean, is concatenated into the statement.
        /// </summary>
        private void ShowOrHideAdminTabs(int workspace, IDBContext thisDBContext, WorkspaceConfiguration wsc)
        {
            try
            {
                string tabVisible = "0";
                if (wsc.ShowAdminTabs)
                {
                    tabVisible = "1";
                }


                thisDBContext.ExecuteNonQuerySQLStatement(@"update eddsdbo.tab set Visible = " + tabVisible + @" where [Name] in 
								(
								    'CFDevicesDisksVolumes',
                                    'CFRecycleBins',
                                    'CFUserProfiles',
                                    'CFSids',
                                    'CFLinkFiles',
                                    'CFWipingTraces',
                                    'CFED',
                                    'CFRegistryFiles',
                                    'CFRegistryArtefacts',
                                    'CFMountedDevices',
                                    'CFSuperFileFolderList',
                                    'Flag Encrypted',
                                    'Flag Differential',
                                    'Flag Deleted',
                                    'Forensic View Tree'

								)");
            }
            catch (Exception e)
            {
                // Failure is reported at level 0, and workspace processing continues with the
                // count recalculation.
                RaiseMessage("Unable to show or hide admin tabs", 0);
                return;
            }

        }

        /// <summary>
        /// Runs the post-load checks once for each evidence item whose loading is complete and
        /// whose analysis flag is not yet set. DoPostLoadAnalysis sets that flag once it gets past
        /// the pivot dates, so those items are not picked up again on later runs.
        /// </summary>
        private void RunPostLoadAnalysis(int workspace, IDBContext thisDBContext, WorkspaceConfiguration wsc)
        {
            List<int> ids = GetPendingPostLoadArtifactIDs(workspace, thisDBContext);

            if (ids.Count == 0)
            {
                return;
            }

            foreach (int art in ids)
            {
                DoPostLoadAnalysis(workspace, art, thisDBContext, wsc);
            }
        }

        /// <summary>
        /// Creates one settings object in the workspace, under the System identity, from a
        /// SettingsClass default. The text identifier is a fresh GUID with its dashes removed,
        /// which gives 32 hex characters and a new value on each call. Write failures and
        /// exceptions are reported and return false.
        /// </summary>
        private bool AddSettingToWorkspace(int workspaceartifactid, SettingsClass setting)
        {
            try
            {
                string SettingsArtifactTypeGuid = "C7D3F746-E268-4018-B956-017DE5837A45";

                using (IRSAPIClient proxy = Helper.GetServicesManager().CreateProxy<IRSAPIClient>(ExecutionIdentity.System))
                {
                    proxy.APIOptions = new APIOptions(workspaceartifactid);

                    //Create our RDO
                    RDO newRDO = new RDO();
                    newRDO.ArtifactTypeGuids.Add(Guid.Parse(SettingsArtifactTypeGuid));
                    newRDO.TextIdentifier = Guid.NewGuid().ToString().Replace("-", "");
                    // The first field GUID holds the setting name; the next three hold Value,
                    // Description and InitialValue from the SettingsClass, in that order.
                    newRDO.Fields.Add(new FieldValue(Guid.Parse("F656DFDC-BD5F-47C3-83A2-A6EFDEE69F19"), setting.SettingName)); //Name
                    newRDO.Fields.Add(new FieldValue(Guid.Parse("D3C15210-16F7-4C43-B87B-1A80F887000F"), setting.Value));
                    newRDO.Fields.Add(new FieldValue(Guid.Parse("D3E5D335-79E2-44FD-8E13-7F2DA3EA28E7"), setting.Description));
                    newRDO.Fields.Add(new FieldValue(Guid.Parse("B527946F-C76B-4A04-8037-8BBA17FC00C4"), setting.InitialValue));

                    //Write/Save it to RSAPI
                    WriteResultSet<RDO> writeResults = proxy.Repositories.RDO.Create(newRDO);


                    //Check/Verify results
                    if (writeResults.Success == false)
                    {
                        RaiseMessage("Error: " + writeResults.Message, 1);
                        return false;
                    }

                    return false;
                }
            }
            catch
            {
                RaiseMessage("Error creating setting", 1);
                return false;
            }

        }
        /// <summary>
        /// Makes sure each default setting exists in the workspace, then builds the
        /// WorkspaceConfiguration from the three settings it needs. Settings read from the table
        /// and settings created here feed the same dictionary, so a setting just created
        /// contributes its default Value.
        /// </summary>
        private WorkspaceConfiguration CheckAndGetWorkspaceConfiguration(int workspace, IDBContext thisDBContext)
        {
            //create a list of our default settings to check through
            List<SettingsClass> DefaultSettings = new List<SettingsClass>();
            // Only names missing from the workspace are created; an existing setting keeps its
            // stored value, whatever the default here says.
            DefaultSettings.Add(new SettingsClass() { SettingName = "Graph History Months", Value = "3", Description = "The number of months of history to show in the deletion graph tab. This will be the number of months shown prior to the \"Graph Pivot Date\"", InitialValue = "3" });
            DefaultSettings.Add(new SettingsClass() { SettingName = "Graph Pivot Date", Value = "Acquisition Date", Description = "The maximum date shown on the deletion graphs. To use the dates associated with each evidence item - enter \"Acquisition Date\" or \"Data Date\". To always use the current date, enter \"Today\". To use a specific date for all evidence items enter that date in this format: yyyy/mm/dd e.g. 2017/12/25", InitialValue = "Acquisition Date" });
            DefaultSettings.Add(new SettingsClass() { SettingName = "Pivot Date For Recent", Value = "Data Date", Description = "The date to use when doing any \"Recent\" analysis - i.e. \"Recently Created User Profile\" or \"Recently Installed OS\". To use the dates associated with each evidence item - enter \"Acquisition Date\" or \"Data Date\". To always use the current date, enter \"Today\". To use a specific date for all evidence items enter that date in this format: yyyy/mm/dd e.g. 2017/12/25", InitialValue = "Data Date" });
            DefaultSettings.Add(new SettingsClass() { SettingName = "Recent History Months", Value = "3", Description = "The number of months to consider when doing \"Recent\" analysis.", InitialValue = "3" });
            DefaultSettings.Add(new SettingsClass() { SettingName = "Old Threshold", Value = "36", Description = "The number of months after which something is considered suspiciously \"old\". E.g. A red flag will be thrown if a user profile was created more than X months ago.", InitialValue = "36" });
            DefaultSettings.Add(new SettingsClass() { SettingName = "Show Admin Tabs", Value = "false", Description = "Show tabs for the underlying data tables. Not recommended. Pay even closer attention to any data shown in these tabs, and do not rely on the data within for any purpose.", InitialValue = "false" });
            DefaultSettings.Add(new SettingsClass() { SettingName = "Unused Disk Space Flag Percentage", Value = "10", Description = "The threshold percentage at which to raise a red flag for \"unused disk space\". E.g. if more than x% of the disk is not allocated to a live volume, a flag will be raised. This could show that volumes have been deleted or hidden volumes exist.", InitialValue = "10" });
            DefaultSettings.Add(new SettingsClass() { SettingName = "Non Standard Volume Flag Size Threshold", Value = "20", Description = "Number of GB above which any non-standard (NTFS, FAT*, EXT*, HFS*) volumes will be flagged", InitialValue = "20" });
            DefaultSettings.Add(new SettingsClass() { SettingName = "Volume Offset Gap Threshold", Value = "1000", Description = "The number of bytes which are allowable between volume offsets before a flag is thrown.", InitialValue = "1000" });
            DefaultSettings.Add(new SettingsClass() { SettingName = "Flag Small Outlook File Size", Value = "300000", Description = "The file size in BYTES at which to flag \"small outlook files\" (PST/OST)", InitialValue = "3000" });

            //Get our settings for this workspace
            Dictionary<string, string> Settings = new Dictionary<string, string>();

            // Reads the stored name/value pairs. If a name appears twice, the indexer assignment
            // keeps the later row's value.
            string sql = @"select [SettingName],[Value] from eddsdbo.ForensicViewConfiguration";

            DataTable retDT = thisDBContext.ExecuteSqlStatementAsDataTable(sql);
            if (retDT != null)
            {
                if (retDT.Rows.Count > 0)
                {
                    foreach (DataRow r in retDT.Rows)
                    {
                        Settings[r.Field<string>("SettingName")] = r.Field<string>("Value");
                    }
                }
            }

            //Loop through our defaults to see if they exist in our settings
            foreach (SettingsClass f in DefaultSettings)
            {
                // The dictionary compares names exactly and case-sensitively, so a stored name
                // that differs only in case also causes the default to be created.
                if (!Settings.ContainsKey(f.SettingName))
                {
                    AddSettingToWorkspace(workspace, f);
                    // The default Value is added so the parsing below sees it without re-reading
                    // the new object.
                    Settings.Add(f.SettingName, f.Value);
                }
            }

            //Now get our settings into a WorkspaceConfiguration Class and return
            int mnths = 3;
            string pivot = "Data Date";
            bool showAdminTabs = false;

            foreach (KeyValuePair<string, string> item in Settings)
            {
                // Recent History Months must parse to a positive integer. "0", "-2" or "abc" leave
                // the default of 3, while "6" gives 6.
                if (item.Key == "Recent History Months")
                {
                    int m = -1;
                    int.TryParse(item.Value, out m);
                    if (m > 0)
                    {
                        mnths = m;
                    }
                }
                else if (item.Key == "Pivot Date For Recent")
                {
                    // Any non-blank value is passed on unchanged as PivotDateSetting; a blank
                    // value keeps "Data Date".
                    if (!String.IsNullOrWhiteSpace(item.Value))
                    {
                        pivot = item.Value;
                    }
                }
                else if (item.Key == "Show Admin Tabs")
                {
                    if (!String.IsNullOrWhiteSpace(item.Value))
                    {
                        // Only the exact lower-case string "true" turns the tabs on. "True" or
                        // "yes" hide them, and a blank value keeps the default of false.
                        if (item.Value == "true")
                        {
                            showAdminTabs = true;
                        }
                        else
                        {
                            showAdminTabs = false;
                        }
                    }
                }
            }

            // Settings other than these three are not carried into the returned object.
            return new WorkspaceConfiguration() { RecentHistoryMonths = mnths, PivotDateSetting = pivot, ShowAdminTabs = showAdminTabs };


        }

        /// <summary>
        /// Creates one at-risk device object, linked to its summary record through Evidence
        /// Reference. Its Name and text identifier are the MD5 key built in DoUpdateMissingDevices,
        /// which later compares that key with the [name] column it reads back. Errors are reported
        /// at level 2 and not rethrown.
        /// </summary>
        private void CreateMissingDevice(int workspace, string Name, int EvidenceReferenceArtifactID, string ItemName,
            string VolumeSerial, string UserID, DateTime MaxDate, string DriveType)
        {
            try
            {
                using (IRSAPIClient proxy = Helper.GetServicesManager().CreateProxy<IRSAPIClient>(ExecutionIdentity.System))
                {
                    {
                        proxy.APIOptions = new APIOptions(workspace);

                        //Create our RDO
                        RDO newRDO = new RDO();
                        newRDO.TextIdentifier = Name;
                        newRDO.Fields.Add(new FieldValue("Name", Name));
                        newRDO.Fields.Add(new FieldValue("S/N", VolumeSerial));
                        newRDO.Fields.Add(new FieldValue("ItemName", ItemName));
                        newRDO.Fields.Add(new FieldValue("User ID", UserID));
                        newRDO.Fields.Add(new FieldValue("MaxDate", MaxDate));
                        newRDO.Fields.Add(new FieldValue("Drive Type", DriveType));

                        RDO EvidenceRefObj = new RDO(new Guid(ForensicViewSummaryArtifactTypeGUID), EvidenceReferenceArtifactID);
                        newRDO.Fields.Add(new FieldValue("Evidence Reference", EvidenceRefObj));


                        newRDO.ArtifactTypeGuids.Add(new Guid(AtRiskDevicesArtifactTypeGuid));

                        //Write/Save it to RSAPI
                        WriteResultSet<RDO> writeResults = proxy.Repositories.RDO.Create(newRDO);

                        //Check/Verify results, shout the artifact id of the new object
                        if (writeResults.Success == false)
                        {
                            string messageList = GetResultMostSpecificResultSetMessage(writeResults);
                            RaiseMessage("Error creating at risk device record: " + messageList, 1);
                            return;
                        }
                        else if (!writeResults.Results.Any())
                        {
                            // A write that reports success but returns no artifacts is treated as
                            // a failure and reported.
                            RaiseMessage("FAILURE: RDO At risk device creation succeeded but returned no Artifacts.", 1);
                            return;
                        }
                        else
                        {
                            // Single throws if more than one result came back; that exception is
                            // caught by the catch below.
                            int ret = writeResults.Results.Single().Artifact.ArtifactID;
                            RaiseMessage("\tArtifactID of new at risk device RDO: " + ret.ToString(), 2);
                        }

                    }
                }
            }
            catch (Exception e)
            {
                RaiseMessage("Error in At Risk Device Creation", 2);
            }
        }

        /// <summary>
        /// Queries every object of the given artifact type, with no condition, and groups their Red
        /// Flag Type names by the artifact ID of their Evidence Reference. Each failure point
        /// raises its own numbered message and returns null, so a null result means the grouping
        /// could not be built.
        /// </summary>
        public Dictionary<int, List<string>> GetNonIgnoredFlags(int workspace, string ArtifactTypeGUID)
        {
            try
            {
                string EvidenceReferenceGuid = "5AAF5BE1-8EC3-4C8E-9F69-0BE4F246AEB4";

                using (IRSAPIClient proxy = Helper.GetServicesManager().CreateProxy<IRSAPIClient>(ExecutionIdentity.System))
                {
                    try
                    {
                        // The proxy's existing options are reused with only the workspace changed,
                        // whereas the creation methods assign new APIOptions.
                        proxy.APIOptions.WorkspaceID = workspace;

                        //Create our Query
                        Query<RDO> query = new Query<RDO>
                        {
                            ArtifactTypeGuid = new Guid(ArtifactTypeGUID)
                        };
                        query.Fields.Add(new FieldValue("Name"));
                        query.Fields.Add(new FieldValue(new Guid(RedFlagTypeFieldGuid)));
                        query.Fields.Add(new FieldValue(new Guid(EvidenceReferenceGuid)));

                        QueryResultSet<RDO> resultSet = new QueryResultSet<RDO>();
                        try
                        {
                            resultSet = proxy.Repositories.RDO.Query(query);

                            if (!resultSet.Success)
                            {
                                RaiseMessage("Failed to get RedFlags (8) " + resultSet.Message, 1);
                                return null;
                            }

                        }
                        catch (Exception e)
                        {
                            RaiseMessage("An error occurred (67)", 1);
                            return null;
                        }

                        try
                        {
                            Dictionary<int, List<string>> MyRedFlags = new Dictionary<int, List<string>>();

                            foreach (Result<RDO> r in resultSet.Results)
                            {
                                string RedFlagType = "";
                                // The key stays -1 when a result carries no Evidence Reference
                                // field, so all such flags are grouped together under -1.
                                int eviID = -1;

                                foreach (FieldValue f in r.Artifact.Fields)
                                {
                                    if (f.Name == "Red Flag Type")
                                    {
                                        // A flag with no type selected makes ValueAsSingleChoice
                                        // null. It is then counted with an empty type.
                                        RedFlagType = f.ValueAsSingleChoice?.Name ?? "";
                                    }
                                    else if (f.Name == "Evidence Reference")
                                    {
                                        // If the reference is empty, reading ArtifactID throws,
                                        // and the catch below returns null for the whole query.
                                        eviID = f.ValueAsSingleObject.ArtifactID;
                                    }
                                }

                                // Each flag adds one entry, so the list length is the flag count
                                // for that evidence, and a type used several times appears several
                                // times.
                                if (!MyRedFlags.ContainsKey(eviID))
                                {
                                    MyRedFlags.Add(eviID, new List<string>() { RedFlagType });
                                }
                                else
                                {
                                    MyRedFlags[eviID].Add(RedFlagType);
                                }

                            }

                            return MyRedFlags;
                        }
                        catch (Exception e)
                        {
                            RaiseMessage(String.Format("An error occurred (54): {0}", ""), 1);
                            return null;
                        }
                    }
                    catch (Exception e)
                    {
                        RaiseMessage(String.Format("An error occurred (14): {0}", ""), 1);
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseMessage(String.Format("An error occurred (15)", ex.Message), 1);
                return null;
            }
        }

        /// <summary>
        /// Creates one red flag object for an evidence item. The Red Flag Type choice is looked up
        /// by name and created when it is absent, so a new type string extends the choice list.
        /// Exceptions are not caught here: when called from DoPostLoadAnalysis they land in the
        /// calling check's catch and appear in its error text.
        /// </summary>
        private void CreateRedFlag(int severity, int workspace, int EvidenceArtifactID, string RedFlagType, string RedFlagName, string Description, string AdditionalInfo, string userid)
        {
            using (IRSAPIClient proxy = Helper.GetServicesManager().CreateProxy<IRSAPIClient>(ExecutionIdentity.System))
            {
                {
                    proxy.APIOptions = new APIOptions(workspace);

                    //Create our RDO
                    RDO newRDO = new RDO();
                    newRDO.TextIdentifier = DateTime.Now.Ticks.ToString();
                    newRDO.Fields.Add(new FieldValue("Red Flag Name", RedFlagName));
                    newRDO.Fields.Add(new FieldValue("Description", Description));
                    newRDO.Fields.Add(new FieldValue("User", userid));
                    newRDO.Fields.Add(new FieldValue("Severity", severity));
                    // The raised-on value is the current UTC date, with its time cut to midnight.
                    newRDO.Fields.Add(new FieldValue("Flag Raised On", DateTime.UtcNow.Date));

                    //Create our new choices for the single choice field                    
                    int choice = -1;
                    // The lookup runs first so an existing choice is reused; a choice is created
                    // only when the lookup returns -1.
                    choice = DoesChoiceExist(proxy, "Red Flag Type", RedFlagType);

                    if (choice == -1)
                    {
                        choice = Create_Workspace_Choice(proxy, RedFlagTypeFieldGuid, RedFlagType);
                    }

                    newRDO.Fields.Add(new FieldValue("Red Flag Type", choice));

                    newRDO.Fields.Add(new FieldValue("Additional Information", AdditionalInfo));

                    RDO EvidenceRefObj = new RDO(new Guid(ForensicViewSummaryArtifactTypeGUID), EvidenceArtifactID);
                    newRDO.Fields.Add(new FieldValue("Evidence Reference", EvidenceRefObj));


                    newRDO.ArtifactTypeGuids.Add(new Guid(RedFlagArtifactTypeGUID));

                    //Write/Save it to RSAPI
                    WriteResultSet<RDO> writeResults = proxy.Repositories.RDO.Create(newRDO);

                    //Check/Verify results, shout the artifact id of the new object
                    if (writeResults.Success == false)
                    {
                        string messageList = GetResultMostSpecificResultSetMessage(writeResults);
                        RaiseMessage("Error creating red flag record: " + messageList, 1);
                        return;
                    }
                    else if (!writeResults.Results.Any())
                    {
                        RaiseMessage("FAILURE: RDO creation succeeded but returned no Artifacts.", 1);
                        return;
                    }
                    else
                    {
                        int ret = writeResults.Results.Single().Artifact.ArtifactID;
                        RaiseMessage("\tArtifactID of new RDO: " + ret.ToString(), 2);
                    }

                }
            }

        }

        /// <summary>
        /// Adds a choice named ChoiceValue to the choice list of the field with the given GUID and
        /// returns its artifact ID. It returns -1 when reading the field or creating the choice
        /// fails. It does not check for an existing choice of the same name; CreateRedFlag looks
        /// one up first with DoesChoiceExist.
        /// </summary>
        public static int Create_Workspace_Choice(IRSAPIClient proxy, string FieldGuid, string ChoiceValue)
        {
            Field myField = new Field(new Guid(FieldGuid));
            myField.Fields.Add(new FieldValue("Choice Type ID"));

            ResultSet<Field> resultsField = null;
            int? choiceType;

            //Get the Choice Type ID for the target field
            try
            {
                // The field is read only to get its ChoiceTypeID, which ties the new choice to
                // that field's list.
                resultsField = proxy.Repositories.Field.Read(new Field[] { myField });

                if (resultsField.Success)
                {
                    choiceType = resultsField.Results[0].Artifact.ChoiceTypeID;

                }
                else
                {
                    Console.WriteLine("The Read operation was not successful." + "{0}{1}",
                        Environment.NewLine, resultsField.Message);
                    return -1;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred");
                return -1;
            }

            Choice newChoice = new Choice();
            newChoice.ChoiceTypeID = choiceType;
            newChoice.Name = ChoiceValue;
            // Order and highlight style are the same fixed values for every choice created here.
            newChoice.Order = 10;
            newChoice.HighlightStyleID = 3;

            WriteResultSet<Choice> resultsChoice = null;

            try
            {
                resultsChoice = proxy.Repositories.Choice.Create(new Choice[] { newChoice });

                if (resultsChoice.Success)
                {
                    Console.WriteLine("New Choice Artifact ID is {0}", resultsChoice.Results[0].Artifact.ArtifactID);
                    return resultsChoice.Results[0].Artifact.ArtifactID;
                }
                else
                {
                    Console.WriteLine("The write operation was not successful." + "{0}{1}",
                        Environment.NewLine, resultsChoice.Message);
                    return -1;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: {0}", e.Message);
                return -1;
            }
        }

        /// <summary>
        /// Finds a field by its display name and takes the ChoiceTypeID of the first match. It then
        /// scans all choices of that type for a name that is an exact, case-sensitive match. It
        /// returns that choice's artifact ID, or -1 when the field is absent, a query fails or no
        /// choice matches.
        /// </summary>
        public static int DoesChoiceExist(IRSAPIClient proxy, string FieldName, string ChoiceName)
        {
            Query<Field> fieldQuery = new Query<Field>();
            fieldQuery.Fields.Add(new FieldValue("Name"));
            fieldQuery.Fields.Add(new FieldValue("Choice Type ID"));
            fieldQuery.Condition = new TextCondition("Name", TextConditionEnum.EqualTo, FieldName);

            int myChoiceTypeId = 0;

            try
            {
                var queryResult = proxy.Repositories.Field.Query(fieldQuery);
                if (queryResult.Success && queryResult.Results.Any())
                {
                    var firstResult = queryResult.Results.First();
                    int? value = firstResult.Artifact.ChoiceTypeID;
                    // If the field has no ChoiceTypeID, the cast throws and the catch below
                    // returns -1.
                    myChoiceTypeId = (int)value;
                }
                else
                {
                    Console.WriteLine("The Query operation was not successful." + "{0}{1}",
                        Environment.NewLine, queryResult.Message);
                    return -1;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: {0}", e.Message);
                return -1;
            }

            //At this point we should have the choice type id needed to enumerate the choices for our target field

            WholeNumberCondition wholeNumCondition = new WholeNumberCondition("Choice Type ID", NumericConditionEnum.EqualTo, myChoiceTypeId);
            Query<Choice> myQuery = new Query<Choice>
            {
                Condition = wholeNumCondition,
                Fields = FieldValue.AllFields
            };

            QueryResultSet<Choice> choiceResults = new QueryResultSet<Choice>();

            try
            {
                choiceResults = proxy.Repositories.Choice.Query(myQuery);
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: {0}", e.Message);
                return -1;
            }

            if (!choiceResults.Success)
            {
                Console.WriteLine("The Query operation was not successful." + "{0}{1}",
                    Environment.NewLine, choiceResults.Message);
                return -1;
            }


            // Names compare with ==, so case and spacing must match exactly.
            foreach (Result<Choice> c in choiceResults.Results)
            {
                if (c.Artifact.Name == ChoiceName)
                {
                    return c.Artifact.ArtifactID;
                }
            }

            return -1;

        }

        /// <summary>
        /// Runs the forensic checks for one evidence item and writes any findings as red flags.
        /// Each check has its own try, so a failing check does not skip the others; their error
        /// texts are joined in txt and raised together. The item is then marked done, unless the
        /// pivot dates could not be worked out.
        /// </summary>
        private void DoPostLoadAnalysis(int workspace, int art, IDBContext thisDBContext, WorkspaceConfiguration wsc)
        {
            //Get our pivot date for "Recent" analysis
            DateTime pivotdate = DateTime.Now;
            DateTime recentCutoff = DateTime.MinValue;
            DateTime oldCutoff = DateTime.Now;

            try
            {
                // The recent window runs from recentCutoff to pivotdate. Example: with Recent
                // History Months of 3 and an old threshold of 36 months, a pivot on the 15th gives
                // a recent window starting on the 15th three months earlier and an old cutoff on
                // the 15th 36 months earlier.
                pivotdate = wsc.GetRecentPivotDate(art, thisDBContext);
                recentCutoff = pivotdate.AddMonths(-1 * wsc.RecentHistoryMonths);
                oldCutoff = pivotdate.AddMonths(-1 * wsc.GetOldThresholdMonths(art, thisDBContext));
            }
            catch (Exception e)
            {
                RaiseMessage("Unable to get pivot dates for Evidence with aritfact id: " + art.ToString() + " Error:" + e.Message, 1);
                // Returning here skips the final update, so this item stays pending and is tried
                // again on the next run.
                return;
            }

            try
            {



                //Start checks
                string txt = "";
                //OST/PST files
                try
                {
                    // Looks for hidden mail files (ost, pst or nsf, with the extension
                    // lower-cased) whose MaxDate falls in the recent window. All matches go into
                    // one flag with paths listed one per line, and the user is taken from the last
                    // row.
                    string sql = @"select fullpath,isnull(userid,'') as userid from eddsdbo.cfed where EvidenceReference = @art and isHidden=1 and MaxDate >= @mindate and MaxDate <= @maxdate and lower(Extension) in ('ost','pst','nsf')";
                    SqlParameter par1 = new SqlParameter("@art", art);
                    SqlParameter par2 = new SqlParameter("@mindate", recentCutoff);
                    SqlParameter par3 = new SqlParameter("@maxdate", pivotdate);
                    DataTable retDT = thisDBContext.ExecuteSqlStatementAsDataTable(sql, new List<SqlParameter>() { par1, par2, par3 });



                    if (retDT.Rows.Count > 0)
                    {
                        string paths = "";
                        string evidenceuser = "";
                        foreach (DataRow r in retDT.Rows)
                        {
                            paths = paths + r.Field<string>("fullpath") + " \r\n";
                            evidenceuser = r.Field<string>("userid");
                        }

                        CreateRedFlag(1, workspace, art, "Outlook Integrity", "Recently deleted mail files", "We found " + retDT.Rows.Count.ToString() + " recently deleted mail files",
                        paths, evidenceuser);
                    }

                }
                catch (Exception e)
                {
                    txt = txt + "Error doing OST/PST Deletion check: " + e.Message + " | ";
                }



                //Recent Recycle Bin Activity
                try
                {
                    // Looks for files under a Recycle Bin whose MaxDate falls in the window. The
                    // LIKE pattern needs a further backslash after Recycle.Bin\, so a path of the
                    // form \$Recycle.Bin\X does not match while \$Recycle.Bin\X\Y does.
                    string sql = @"select fullpath,isnull(userid,'') as userid  from eddsdbo.cfed where EvidenceReference = @art and MaxDate >= @mindate and MaxDate <= @maxdate and CHARINDEX('\$Recycle.Bin\',FullPath)>0 and FullPath like '%Recycle.Bin\%\%' ";
                    SqlParameter par1 = new SqlParameter("@art", art);
                    SqlParameter par2 = new SqlParameter("@mindate", recentCutoff);
                    SqlParameter par3 = new SqlParameter("@maxdate", pivotdate);
                    DataTable retDT = thisDBContext.ExecuteSqlStatementAsDataTable(sql, new List<SqlParameter>() { par1, par2, par3 });



                    if (retDT.Rows.Count > 0)
                    {
                        string paths = "";
                        string evidenceuser = "";
                        foreach (DataRow r in retDT.Rows)
                        {
                            paths = paths + r.Field<string>("fullpath") + " \r\n";
                            evidenceuser = r.Field<string>("userid");
                        }

                        CreateRedFlag(2, workspace, art, "Data Destruction", "Recently Recycle Bin Activity", "We found " + retDT.Rows.Count.ToString() + " files recently created/accessed/modified in the Recycle bin",
                        paths, evidenceuser);
                    }

                }
                catch (Exception e)
                {
                    txt = txt + "Error doing recent recycle bin activity check: " + e.Message + " | ";
                }



                //Cleared recycle Bin
                try
                {
                    // Finds bins with RecycleBinActiveFile = 0 that were last written in the
                    // window. The left join to cfsids adds the cleaned user ID for the bin's SID.
                    // An unmatched SID leaves it null, and the string concatenation below then
                    // prints it as empty.
                    string sql = @"select s.UserIDClean,r.RecycleBinPath,r.RecycleBinLastWritten from eddsdbo.CFRecycleBins r
                                left join eddsdbo.cfsids s on s.SidFromBinary = r.RecycleBinSSID
                                where r.EvidenceReference = @art and RecycleBinActiveFile = 0 and 
                                        RecycleBinLastWritten >= @mindate and RecycleBinLastWritten <= @maxdate";
                    SqlParameter par1 = new SqlParameter("@art", art);
                    SqlParameter par2 = new SqlParameter("@mindate", recentCutoff);
                    SqlParameter par3 = new SqlParameter("@maxdate", pivotdate);
                    DataTable retDT = thisDBContext.ExecuteSqlStatementAsDataTable(sql, new List<SqlParameter>() { par1, par2, par3 });

                    if (retDT.Rows.Count > 0)
                    {
                        string paths = "";
                        foreach (DataRow r in retDT.Rows)
                        {
                            paths = paths + "[User: " + r.Field<string>("UserIDClean") + " Recycle Bin Last Written: " + r.Field<DateTime>("RecycleBinLastWritten").ToString("yyyy/MM/dd HH:mm:ss") + " Recycle Bin Path: " + r.Field<string>("RecycleBinPath") + "]\r\n";
                        }

                        CreateRedFlag(2, workspace, art, "Data Destruction", "Possible Recently Cleared Recycle Bin", "We found " + retDT.Rows.Count.ToString() + " Recycle Bins which were possibly cleared in the time period",
                        paths, "");
                    }

                }
                catch (Exception e)
                {
                    txt = txt + "Error doing cleared recycle bin check: " + e.Message + " | ";
                }



                //Update final missing device count/mb for this evidence
                try
                {
                    // Counts hidden, non-folder files in the window and sums their sizes in
                    // decimal megabytes. Each row is divided separately with integer division, so
                    // sizes of 1,500,000 and 2,500,000 bytes give 1 + 2 = 3, not 4.
                    string sql = @"select isnull(MaxLogicalSize,0) as sze from  eddsdbo.cfed  where isnull(ishidden,0)=1 and isnull(isfolder,0) = 0 AND EvidenceReference = @art and MaxDate >= @mindate and MaxDate <= @maxdate";
                    SqlParameter par1 = new SqlParameter("@art", art);
                    SqlParameter par2 = new SqlParameter("@mindate", recentCutoff);
                    SqlParameter par3 = new SqlParameter("@maxdate", pivotdate);
                    DataTable retDT = thisDBContext.ExecuteSqlStatementAsDataTable(sql, new List<SqlParameter>() { par1, par2, par3 });

                    int cnt = 0;
                    int mb = 0;

                    if (retDT.Rows.Count > 0)
                    {


                        foreach (DataRow r in retDT.Rows)
                        {
                            cnt = cnt + 1;
                            mb = mb + (int)(long.Parse(r.Field<string>("sze")) / 1000 / 1000);
                        }
                    }


                    // The update runs even when no rows matched, which resets both values to 0.
                    // par1 is reused here to supply @art.
                    sql = @"update eddsdbo.ForensicViewSummary set MissingDocs = @ms, MissingDocsMB = @msb where artifactid = @art";
                    SqlParameter par4 = new SqlParameter("@ms", cnt);
                    SqlParameter par5 = new SqlParameter("@msb", mb);
                    thisDBContext.ExecuteNonQuerySQLStatement(sql, new List<SqlParameter>() { par1, par4, par5 });

                }
                catch (Exception e)
                {
                    txt = txt + "Error doing missing file counts: " + e.Message + " | ";
                }

                //Old or New User Profiles
                try
                {
                    // Gathers up to four folder-creation timestamps per user profile, skipping
                    // nulls, ordered by user. The earliest timestamp of each profile is taken as
                    // its creation time.
                    string sql = @"with x as (
                                        select isnull(UserProfileName,'') as UserID,  'Profile Folder Created' as de, u.ProfileFolderCreated as ts from eddsdbo.CFUserProfiles u	where EvidenceReference = @art and u.ProfileFolderCreated is not null
                                        union all
                                        select isnull(UserProfileName,'') as UserID, 'Desktop Folder Created',      u.DesktopFolderCreated from eddsdbo.CFUserProfiles u	where EvidenceReference = @art and u.DesktopFolderCreated is not null
                                        union all
                                        select isnull(UserProfileName,'') as UserID, 'Contacts Folder Created',      u.ContactsFolderCreated from eddsdbo.CFUserProfiles u	where EvidenceReference = @art and u.ContactsFolderCreated is not null
                                        union all
                                        select isnull(UserProfileName,'') as UserID, 'Documents Folder Created',      u.DocumentsFolderCreated from eddsdbo.CFUserProfiles u	where EvidenceReference = @art and u.DocumentsFolderCreated is not null
                                        ) select UserID,de,ts from x order by UserID
";
                    SqlParameter par1 = new SqlParameter("@art", art);
                    DataTable retDT = thisDBContext.ExecuteSqlStatementAsDataTable(sql, new List<SqlParameter>() { par1 });

                    if (retDT.Rows.Count > 0)
                    {
                        // Builds the list of distinct profile names. A null profile name comes
                        // back as an empty string from isnull, so such profiles are grouped under
                        // one empty name.
                        List<string> profilenames = new List<string>();
                        foreach (DataRow r in retDT.Rows)
                        {
                            if (!profilenames.Contains(r.Field<string>("UserID")))
                            {
                                profilenames.Add(r.Field<string>("UserID"));
                            }
                        }
                        foreach (string profileName in profilenames)
                        {
                            DateTime profileCreated = DateTime.MaxValue;
                            string txtdates = "";
                            foreach (DataRow r in retDT.Rows)
                            {
                                if (r.Field<string>("UserID") == profileName)
                                {
                                    // Example: folder times of 10:00 and 09:00 on the same day
                                    // give 09:00 as profileCreated, and both times are listed in
                                    // the detail text.
                                    if (r.Field<DateTime>("ts") < profileCreated)
                                    {
                                        profileCreated = r.Field<DateTime>("ts");
                                    }
                                    txtdates = txtdates + "[" + r.Field<string>("de") + ": " + r.Field<DateTime>("ts").ToString("yyyy/MM/dd HH:mm:ss") + "] ";
                                }
                            }

                            txtdates = "Profile assumed created: " + profileCreated.ToString("yyyy/MM/dd HH:mm:ss") + ". Other dates: " + txtdates;

                            // The old and recent tests run independently, so a profile gets both
                            // flags when it falls between the two cutoffs. That can happen only if
                            // the old threshold is shorter than the recent window.
                            if (profileCreated < oldCutoff)
                            {
                                //older than our old datetime 
                                CreateRedFlag(1, workspace, art, "Profile Integrity", "Old User Profile", "The user profile for " + profileName + " was created prior to the 'OLD' threshold date",
                                txtdates, profileName);
                            }

                            // Profiles created after the pivot date also count as recent here,
                            // because there is no upper bound on profileCreated.
                            if (profileCreated > recentCutoff)
                            {
                                //greater than our recent cutoff so must be recent profile
                                CreateRedFlag(1, workspace, art, "Profile Integrity", "Recently Created User Profile", "The user profile for " + profileName + " was created within the recent time period",
                                txtdates, profileName);
                            }

                        }
                    }

                }
                catch (Exception e)
                {
                    txt = txt + "Error doing new and  old profile date check: " + e.Message + " | ";
                }

                //get non standard file systems (EXT, HFS etc)
                try
                {
                    // Selects volumes whose file system string starts with ext or hfs, or matches
                    // reiser. One flag at severity 5 is raised per volume, with its path, capacity
                    // and description.
                    string sql = @"select evidencereference,filesystemstring,FullPath,TotalCapacityGB,Description from eddsdbo.CFDevicesDisksVolumes where (FileSystemString like 'ext%' or  FileSystemString like 'hfs%'  or FileSystemString like  'reiser') and evidencereference=@art ";
                    SqlParameter par1 = new SqlParameter("@art", art);
                    DataTable retDT = thisDBContext.ExecuteSqlStatementAsDataTable(sql, new List<SqlParameter>() { par1 });

                    if (retDT.Rows.Count > 0)
                    {


                        foreach (DataRow r in retDT.Rows)
                        {
                            string info = "Filesystem: " + r.Field<string>("filesystemstring") + "\r\n";
                            info = info + "Path: " + r.Field<string>("FullPath") + "\r\n";
                            info = info + "TotalCapacityGB: " + r.Field<int>("TotalCapacityGB").ToString() + "\r\n";
                            info = info + "Description: " + r.Field<string>("Description") + "\r\n";

                            CreateRedFlag(5, workspace, art, "Collection Flags", "Linux or Mac Volume", "We found a volume with the file system " + r.Field<string>("filesystemstring"),
                            info, "");
                        }

                    }

                }
                catch (Exception e)
                {
                    txt = txt + "Error doing old profile date check: " + e.Message + " | ";
                }

                //veracrypt usage
                try
                {
                    // Selects mounted-device entries whose Friendly name contains "crypt". One
                    // flag is raised per distinct row, with the drive and friendly name in the
                    // detail.
                    string sql = @"select distinct [data],Friendly, DiskSignature,drive,gpt,MountedDevice,USBSTOR,EvidenceReference from eddsdbo.CFMountedDevices where evidencereference=@art and Friendly like '%crypt%'";
                    SqlParameter par1 = new SqlParameter("@art", art);
                    DataTable retDT = thisDBContext.ExecuteSqlStatementAsDataTable(sql, new List<SqlParameter>() { par1 });

                    if (retDT.Rows.Count > 0)
                    {
                        foreach (DataRow r in retDT.Rows)
                        {
                            string info = "Drive: " + r.Field<string>("drive") + "\r\n";
                            info = info + "Friendly: " + r.Field<string>("Friendly") + "\r\n";


                            CreateRedFlag(1, workspace, art, "Collection Flags", "Veracrypt/Truecrypt Volume", "We found a reference to a Truecrypt/Vercrypt volume within the system",
                            info, "");
                        }

                    }

                }
                catch (Exception e)
                {
                    txt = txt + "Error doing old veracrypt check: " + e.Message + " | ";
                }


                //Recent format of C:
                //Recent installation of headless OS not flagged as point of image because dates don't seem super reliable
                try
                {
                    // Collects dates that suggest when the C: volume or its Windows installation
                    // began: Windows directory creation, $MFT and FAT file creation, and
                    // InstallDate registry values under a C path. Null dates are dropped and rows
                    // come back oldest first.
                    string sql = @"--GET THE EARLIEST DATA FROM OUR GLUT OF EVIDENCE
                                            with dates as (
                                            select EvidenceReference,'Windows Directory Created' as de,WinCSCDirCreated as ts, FullPath as [path] from eddsdbo.CFDevicesDisksVolumes where EvidenceReference = @art and (VolumeName like 'c' or VolumeName like 'c:%')
                                            union all
                                            select EvidenceReference,'MFT Created' as de,CreatedDate as ts, FullPath as [path] from eddsdbo.CFED where  FullPath like '%C\$MFT%' and EvidenceReference = @art
                                            union all
                                            select EvidenceReference,'FAT Created' as de,CreatedDate as ts, FullPath as [path] from eddsdbo.CFED where  ([FileName]='FAT16' OR [FileName]='FAT32') and EvidenceReference = @art
                                            union all
                                            select EvidenceReference,ArtefactType,cast([Value] as datetime), RegistryPath from eddsdbo.CFRegistryArtefacts where ArtefactType like 'InstallDate%' and RegistryPath like '%\C\%' and EvidenceReference = @art
                                            )
                                            select EvidenceReference,de,ts,[path] from dates where ts is not null order by ts asc
                                    ";
                    SqlParameter par1 = new SqlParameter("@art", art);
                    DataTable retDT = thisDBContext.ExecuteSqlStatementAsDataTable(sql, new List<SqlParameter>() { par1 });

                    //Get the earliest timestamp and show all relevant info in the flag

                    if (retDT.Rows.Count > 0)
                    {
                        // The loop finds the earliest date and lists every date, with its path, in
                        // the detail text.
                        DateTime earliestDate = DateTime.MaxValue;
                        string details = "";
                        foreach (DataRow r in retDT.Rows)
                        {
                            DateTime datevalue = r.Field<DateTime>("ts");
                            if (datevalue < earliestDate)
                            {
                                earliestDate = datevalue;
                            }

                            details = details + r.Field<string>("de") + ": " + datevalue.ToString("yyyy/MM/dd HH:mm:ss") + "\r\n";

                            details = details + "[   " + r.Field<string>("path") + "  ]" + "\r\n";
                        }
                        // An earliest date after recentCutoff means a recent format or install,
                        // and an earliest date before oldCutoff means a very old one. Both tests
                        // use the same value.
                        if (earliestDate > recentCutoff)
                        {
                            //recent install
                            CreateRedFlag(1, workspace, art, "System Integrity", "Recently Formatted Drive", "A volume was recently formatted and/or windows was reinstalled",
                                details, "SYSTEM");

                        }

                        if (earliestDate < oldCutoff)
                        {
                            //old install
                            CreateRedFlag(1, workspace, art, "System Integrity", "Very Old Installation or Drive", "A volume was created a long time ago, or the Windows installation is very old",
                                details, "SYSTEM");
                        }
                    }


                }
                catch (Exception e)
                {
                    txt = txt + "Error doing recent format check: " + e.Message + " | ";
                }

                // All check failures are raised as one message at level 1.
                if (txt != "")
                {
                    RaiseMessage(txt, 1);
                }
            }
            catch (Exception e)
            {
                RaiseMessage("Error analysis uncaught elsewhere " + e.Message, 1);
            }


            //No matter what errors in the checks, mark this post load analysis as completed
            SqlParameter artPar = new SqlParameter("@art", art);

            // Marks the item done after all checks, whatever they reported, so it is not analysed
            // again. An exception here is not caught in this method; it passes through
            // RunPostLoadAnalysis and ProcessWorkspace to the workspace catch in Execute.
            thisDBContext.ExecuteNonQuerySQLStatement("update eddsdbo.forensicviewsummary set isPostLoadAnalysisDone = 1 where artifactid = @art", new List<SqlParameter>() { artPar });


        }

        /// <summary>
        /// Returns the message of the first per-item result that has non-blank text, and falls back
        /// to the set's overall message when none does.
        /// </summary>
        private static string GetResultMostSpecificResultSetMessage<T>(ResultSet<T> results) where T : Artifact
        {
            return results.Results.Any(result => !string.IsNullOrWhiteSpace(result.Message)) ?
                results.Results.First(result => !string.IsNullOrWhiteSpace(result.Message)).Message : results.Message;
        }

       

        /// <summary>
        /// Selects evidence whose loading is complete and whose post-load analysis is not done. A
        /// null in either column counts as 0.
        /// </summary>
        private List<int> GetPendingPostLoadArtifactIDs(int workspace, IDBContext thisDBContext)
        {

            //Create our sql command.
            String sql = @"select artifactid from eddsdbo.ForensicViewSummary where isnull(isPostLoadAnalysisDone,0) = 0 and isnull(isLoadingComplete,0)=1";

            List<int> Ids = new List<int>();

            foreach (DataRow dr in thisDBContext.ExecuteSqlStatementAsDataTable(sql).Rows)
            {
                Ids.Add(dr.Field<int>("artifactid"));
            }

            return Ids;


        }

        /// <summary>
        /// Runs the count query and then the device refresh. If the count query throws, the refresh
        /// is skipped for this workspace.
        /// </summary>
        private void RecalculateMissingDevices(int workspace, IDBContext thisDBContext)
        {

            //Check how many entries are without a missing device number
            try
            {
                MissingDeviceUpdateNeeded(thisDBContext);
            }
            catch
            {
                RaiseMessage("Error checking how many entries are without MissingDevice number in workspace " + workspace.ToString(), 1);
                return;
            }

            //Try to recalculate
            try
            {
                // Errors from the refresh are reported with their message and not rethrown.
                DoUpdateMissingDevices(thisDBContext, workspace);
            }
            catch (Exception e)
            {
                RaiseMessage("Error running MissingDevice update in workspace " + workspace.ToString() + " Error:" + e.Message, 1);
            }
        }

        /// <summary>
        /// Rebuilds the at-risk device set. It derives candidate devices from the data and keys
        /// each with an MD5 name. It then marks stored devices whose key no longer appears, creates
        /// records for new keys and rewrites the per-evidence device counts.
        /// </summary>
        private void DoUpdateMissingDevices(IDBContext thisDBContext, int workspace)
        {
            //1. Retrieve our QUERY information           
            string sql = @"
                                        SELECT distinct 
			                                        EvidenceReference as EvidenceReferenceArtifactID,								
			                                        isnull(VolumeLabel,'') as ItemName,
			                                        VolumeSerial,			
			                                        UserID,
			                                        DriveType,
			                                        max(TargetWritten) as MaxDate
		                                        from EDDSDBO.CFLinkFiles
	                                            where VolumeSerial is not null and VolumeSerial!='' and VolumeSerial not in (select SerialNumberHex from EDDSDBO.CFDevicesDisksVolumes where SerialNumberHex is not null)
		                                        group by 
			                                        EvidenceReference,								
			                                        isnull(VolumeLabel,''),
			                                        VolumeSerial,			
			                                        UserID,
			                                        DriveType
		                                        Union all
		                                        select distinct 
			                                        EvidenceReference,
			                                        DriveName as ItemName,
			                                        '' as VolumeSerial,			
			                                        UserID,
			                                        DriveType		,
			                                        max(PossibleLastAccessedDate) as MaxDate					
		                                        from eddsdbo.ForensicViewOpened where DriveType = 'Network'   
		                                        group by EvidenceReference,
			                                        DriveName,						
			                                        UserID,
			                                        DriveType  ";


            //2 - RETRIEVE OUR DATATABLE IN ITS RAW FORMAT            
            DataTable queryDT = thisDBContext.ExecuteSqlStatementAsDataTable(sql);

            // The query above unites two sources. The first is volumes seen in link files whose
            // serial matches no known disk or volume serial, each with its latest TargetWritten.
            // The second is network drives from opened-file records, each with its latest access
            // date and an empty serial. Three columns are added for the key and flags.
            queryDT.Columns.Add("Name");
            queryDT.Columns.Add("Ignore", typeof(bool));
            queryDT.Columns.Add("Found", typeof(bool));

            foreach (DataRow r in queryDT.Rows)
            {
                // The key is the MD5 of evidence ID, item name, serial, user ID and MaxDate (as
                // yyyy-MM-dd HH:mm:ss), joined without separators; a null MaxDate adds nothing. A
                // later MaxDate for the same device therefore yields a new key, and so a new
                // record.
                r["Name"] = CreateMD5(r["EvidenceReferenceArtifactID"].ToString() + r["ItemName"].ToString() + r["VolumeSerial"].ToString() + r["UserID"].ToString() + (r["MaxDate"] == DBNull.Value ? "" : ((DateTime)r["MaxDate"]).ToString("yyyy-MM-dd HH:mm:ss")));
            }

            //3.Retrieve our KNOWN RDOs in the DATABASE (saved previously)       
            string sql2 = @"select [name],[EvidenceReference],isnull(ItemName,'') as ItemName,sn,UserID,DriveType,MaxDate,found,Ignore from eddsdbo.ForensicViewAtRiskDevices";
            // Reads back the stored devices; their name column holds the key written by
            // CreateMissingDevice.
            DataTable knownRDOsDT = thisDBContext.ExecuteSqlStatementAsDataTable(sql2);

            //4.a. Now loop through our KNOWN RDOs in the database.
            //b. Any RDOs previously found but now are NOT found, need to have their "FOUND" flag updated.
            foreach (DataRow r in knownRDOsDT.Rows)
            {
                // The flag starts true and is cleared when the stored name is still present in the
                // new query results. So "missing" ends up true only when the device has dropped out
                // of the current data.
                bool missing = true;
                // The comparison is a nested scan, so its cost grows with the number of stored
                // rows times the number of query rows.
                foreach (DataRow q in queryDT.Rows)
                {
                    if (r["Name"].ToString() == q["Name"].ToString())
                    {
                        missing = false;
                        break;
                    }
                }

                //If flag is set to true, it means we didnt find this row in our NEW data
                if (missing)
                {
                    // A stored device whose key is absent from the current data gets found = 1.
                    SqlParameter namePar = new SqlParameter("@name", r["Name"]?.ToString() ?? "");
                    thisDBContext.ExecuteNonQuerySQLStatement(@"update eddsdbo.ForensicViewAtRiskDevices set found=1 where [name] = @name", new List<SqlParameter>() { namePar });
                }

            }

            //Now Loop through our QUERY results
            //c. and create any RDOs for any MISSING items
            foreach (DataRow r in queryDT.Rows)
            {
                bool found = false;
                // A query row whose key is already stored is left alone; only unseen keys become
                // new records.
                foreach (DataRow q in knownRDOsDT.Rows)
                {
                    if (r["Name"].ToString() == q["Name"].ToString())
                    {
                        found = true;
                        break;
                    }
                }

                //If this row is not among the known RDOs, create it
                if (!found)
                {
                    // These casts assume EvidenceReference comes back as int. Rows with a null
                    // MaxDate are not created.
                    if (r["MaxDate"] != DBNull.Value)
                    {
                        CreateMissingDevice(workspace, r["Name"].ToString(), (int)r["EvidenceReferenceArtifactID"], r["ItemName"].ToString(), r["VolumeSerial"].ToString(), r["UserID"].ToString(), (DateTime)r["MaxDate"], r["DriveType"].ToString());
                    }
                }
            }


            // Finally update the missing devices count in the summary table
            string sql3 = @"with z as
                                            (
											select EvidenceReference, count(*) missingdevices from eddsdbo.ForensicViewAtRiskDevices group by EvidenceReference
											union all
											select artifactid,0 from EDDSDBO.ForensicViewSummary where ArtifactID not in (select EvidenceReference from eddsdbo.ForensicViewAtRiskDevices)
                                            )
                                            update y 
                                            set y.missingdevices = z.missingdevices
                                            from EDDSDBO.ForensicViewSummary y
                                            left join z on z.EvidenceReference = y.ArtifactID";
            // The CTE gives each summary ID its device count, or 0 for summaries with no device
            // rows, and the left join writes that count to every summary row. Example: an evidence
            // with three device rows gets 3, and one with none gets 0.
            thisDBContext.ExecuteNonQuerySQLStatement(sql3);




        }

        /// <summary>
        /// Hashes the ASCII bytes of the input and returns 32 uppercase hex digits. ASCII encoding
        /// turns each character outside its range into a question mark, so inputs that differ only
        /// in such characters at the same positions hash alike.
        /// </summary>
        public static string CreateMD5(string input)
        {
            // Use input string to calculate MD5 hash
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                // Convert the byte array to hexadecimal string
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("X2"));
                }
                return sb.ToString();
            }
        }


        /// <summary>
        /// Returns true when any summary row still has a null MissingDevices value, and throws if
        /// the query fails.
        /// </summary>
        private bool MissingDeviceUpdateNeeded(IDBContext thisDBContext)
        {
            Int32 count = (int)thisDBContext.ExecuteSqlStatementAsScalar(@"SELECT COUNT(*) FROM EDDSDBO.ForensicViewSummary where MissingDevices is null");

            if (count > 0) { return true; } else { return false; }
        }


        /// <summary>
        /// Opens a System-identity proxy and returns the workspaces that have the named application
        /// installed. Any exception returns null.
        /// </summary>
        public List<WorkspaceResult> GetAFVWorkspaces(string AppName)
        {
            try
            {
                using (IRSAPIClient proxy = Helper.GetServicesManager().CreateProxy<IRSAPIClient>(ExecutionIdentity.System))
                {

                    return QueryWorkspacesforApp(proxy, AppName);
                }
            }
            catch (Exception ex)
            {
                return null;
            }


        }

        /// <summary>
        /// Lists every workspace from the admin context, then switches the proxy into each
        /// workspace in turn and keeps those where an application with exactly the given name
        /// exists. The proxy is left pointed at the last workspace checked. Only APIException is
        /// caught; it is written to the console and null is returned.
        /// </summary>
        public static List<WorkspaceResult> QueryWorkspacesforApp(IRSAPIClient proxy, string applicationName)
        {
            List<WorkspaceResult> wkspList = new List<WorkspaceResult>();

            // A workspace ID of -1 puts the proxy in the admin context, where Workspace objects
            // are queried.
            proxy.APIOptions.WorkspaceID = -1;           
            try
            {
                Query<Workspace> query = new Query<Workspace>
                {
                    Condition = new WholeNumberCondition("Artifact ID", NumericConditionEnum.IsSet),
                    Fields = FieldValue.AllFields
                };

                foreach (var r in proxy.Repositories.Workspace.Query(query).Results)
                {
                    Workspace theWorkspace = r.Artifact;
                    wkspList.Add(new WorkspaceResult() { Name = theWorkspace.Name, ArtifactID = theWorkspace.ArtifactID });
                }

                //Now check if our Application is installed in each Workspace
                List<WorkspaceResult> wkspWithApp = new List<WorkspaceResult>();
                foreach (WorkspaceResult theWorkspace in wkspList)
                {
                    //Set my context to this workspace
                    proxy.APIOptions.WorkspaceID = theWorkspace.ArtifactID;
                   

                    Query<RelativityApplication> query2Application = new Query<RelativityApplication>
                    {
                        Condition = new TextCondition("Name", TextConditionEnum.EqualTo, applicationName),
                        Fields = FieldValue.AllFields
                    };

                    //Query the RelativityApplication object
                    int results = proxy.Repositories.RelativityApplication.Query(query2Application).TotalCount;
                    // A TotalCount above zero means the application is installed in this
                    // workspace.
                    if (results > 0)
                    {
                        //This workspace has our application installed
                        wkspWithApp.Add(theWorkspace);
                    }

                }

                return wkspWithApp;


            }
            catch (APIException exception)
            {
                Console.WriteLine(exception);
                return null;
            }
        }
    }
}
