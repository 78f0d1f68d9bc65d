/*
 * Tests the DalteNix agent against a real workspace database. The constructor recreates workspace
 * Ws with the application schema, records the agent's message and error events, and takes a DB
 * context from the agent's own helper. Tests seed tables with Pg through Row and Summary, run the
 * agent's non-public steps by reflection through Call, and read results back with Sql. Dispose
 * deletes the workspace again. Parallel runs are disabled for the assembly because every test
 * deletes and recreates the same workspace id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using daltenix_agent;
using PlatformApi;
using Relativity.API;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Agent.Tests
{
    /// <summary>
    /// Each test gets workspace 2000001 with the application installed and an agent wired as the agent
    /// host wires it; the steps after the licence check are called by reflection.
    /// </summary>
    public class AgentTests : IDisposable
    {
        /// <summary>
        /// Ws is the one workspace every test uses, and Ws + 1 serves as a second one where a test
        /// needs it. E1 to E4 are evidence artifact ids, used both as summary ids and as
        /// evidencereference values.
        /// </summary>
        const int Ws = 2000001, E1 = 1100001, E2 = 1100002, E3 = 1100003, E4 = 1100004;
        /// <summary>
        /// The AgentHelper gives the DB contexts: db below and whatever the agent uses itself.
        /// </summary>
        readonly DalteNixAgentClass agent = new DalteNixAgentClass { Helper = new AgentHelper() };
        /// <summary>
        /// Each handler keeps only the message text, in the order raised, so tests can count and
        /// match them.
        /// </summary>
        readonly List<string> messages = new List<string>(), errors = new List<string>();
        readonly IDBContext db;

        public AgentTests()
        {
            // Deleting first means creation starts empty even if an earlier run left the workspace
            // behind.
            Installer.DeleteWorkspace(Ws);
            Installer.CreateWorkspace(Ws, "Agent tests");
            Installer.InstallApplication(Ws, AppSchema.LoadDefault());
            // The level and detail arguments are dropped; only the text is recorded.
            agent.MessageRaised += (level, m) => messages.Add(m);
            agent.ErrorRaised += (m, detail) => errors.Add(m);
            db = agent.Helper.GetDBContext(Ws);
        }

        public void Dispose() => Installer.DeleteWorkspace(Ws);

        /// <summary>
        /// Finds an instance method of any visibility by name and runs it on the agent. An
        /// overloaded name makes GetMethod throw, and a missing one gives a null reference.
        /// Exceptions thrown inside arrive wrapped in TargetInvocationException.
        /// </summary>
        object Call(string method, params object[] args) =>
            typeof(DalteNixAgentClass).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(agent, args);

        /// <summary>Inserts a row: columns and values alternate.</summary>
        void Row(string table, params object[] colsAndValues)
        {
            // Writes straight to the workspace database, not through db, so the rows exist before
            // the agent step runs.
            using (var c = Pg.Open(Pg.WorkspaceDatabase(Ws)))
            {
                // Names sit at even indexes and values at odd ones. For six arguments, 6 / 2 = 3
                // columns are taken from indexes 0, 2 and 4, and a lone trailing value would be
                // dropped.
                var cols = Enumerable.Range(0, colsAndValues.Length / 2).Select(i => (string)colsAndValues[2 * i]).ToList();
                // The artifact id always comes from eddsdbo.artifactid_seq. Table and column names
                // go into the SQL text, while the values go in as @p0, @p1 and so on, in column
                // order.
                Pg.Execute(c, "insert into eddsdbo." + table + " (artifactid, " + string.Join(", ", cols) + ") values (nextval('eddsdbo.artifactid_seq'), "
                    + string.Join(", ", cols.Select((x, i) => "@p" + i)) + ")", Enumerable.Range(0, cols.Count).Select(i => colsAndValues[2 * i + 1]).ToArray());
            }
        }

        /// <summary>
        /// The summary's artifact id is the evidence id itself and its reference is "EV" plus the
        /// id. A null dataDate stores no data date. The acquisition date is fixed at 2024-07-01
        /// 13:45, which the pivot test relies on.
        /// </summary>
        void Summary(int id, short loadingComplete, string dataDate = "2024-06-15")
        {
            using (var c = Pg.Open(Pg.WorkspaceDatabase(Ws)))
                Pg.Execute(c, "insert into eddsdbo.forensicviewsummary (artifactid, evidencereference, isloadingcomplete, datadate, dateacquired) values (@p0, @p1, @p2, @p3, @p4)",
                    id, "EV" + id, loadingComplete, dataDate == null ? (DateTime?)null : DateTime.Parse(dataDate), new DateTime(2024, 7, 1, 13, 45, 0));
        }

        /// <summary>
        /// Reads through the same context as the agent's steps, so it sees what they wrote.
        /// </summary>
        DataTable Sql(string sql) => db.ExecuteSqlStatementAsDataTable(sql);

        static DateTime D(string s) => DateTime.Parse(s);

        /// <summary>
        /// Execute runs with no licence arranged, and it is expected to stop there: exactly one
        /// error, starting with the refusal, and no messages at all.
        /// </summary>
        [Fact]
        public void Execute_StopsWithTheLicenceRefusal()
        {
            agent.Execute();

            Assert.StartsWith("AFV Licence is not valid", Assert.Single(errors));
            Assert.Empty(messages);
        }

        /// <summary>
        /// A workspace created without InstallApplication must not be listed. The finally block
        /// removes it even when an assertion fails.
        /// </summary>
        [Fact]
        public void Workspaces_AreThoseWithTheApplicationInstalled()
        {
            Installer.DeleteWorkspace(Ws + 1);
            Installer.CreateWorkspace(Ws + 1, "No application");
            try
            {
                var ids = agent.GetAFVWorkspaces("DalteNix").Select(w => w.ArtifactID).ToList();
                Assert.Contains(Ws, ids);
                Assert.DoesNotContain(Ws + 1, ids);
            }
            finally { Installer.DeleteWorkspace(Ws + 1); }
        }

        /// <summary>
        /// On a fresh workspace the first call is expected to create 10 setting rows and read the
        /// defaults: 3 months, "Data Date" and hidden admin tabs. The second call runs after
        /// unreadable values have been written. It must keep 10 rows (no duplicate defaults), fall
        /// back to 3 for 'abc', and take 'true' and the date text as given.
        /// </summary>
        [Fact]
        public void Configuration_CreatesMissingDefaultsAndFallsBackOnBadValues()
        {
            var wsc = (WorkspaceConfiguration)Call("CheckAndGetWorkspaceConfiguration", Ws, db);

            Assert.Equal(10, Sql("select * from eddsdbo.ForensicViewConfiguration").Rows.Count);
            Assert.Equal("300000", Sql("select value from eddsdbo.ForensicViewConfiguration where settingname = 'Flag Small Outlook File Size'").Rows[0][0]);
            Assert.Equal((3, "Data Date", false), (wsc.RecentHistoryMonths, wsc.PivotDateSetting, wsc.ShowAdminTabs));

            db.ExecuteNonQuerySQLStatement("update eddsdbo.ForensicViewConfiguration set value = case settingname when 'Recent History Months' then 'abc' when 'Old Threshold' then 'abc' "
                + "when 'Show Admin Tabs' then 'true' when 'Pivot Date For Recent' then '2021/03/15' else value end");
            wsc = (WorkspaceConfiguration)Call("CheckAndGetWorkspaceConfiguration", Ws, db);

            Assert.Equal(10, Sql("select * from eddsdbo.ForensicViewConfiguration").Rows.Count);
            Assert.Equal((3, "2021/03/15", true), (wsc.RecentHistoryMonths, wsc.PivotDateSetting, wsc.ShowAdminTabs));
            // GetOldThresholdMonths is non-public and takes the evidence id and context. Given
            // 'abc' as the 'Old Threshold' value, it is expected to fall back to 36.
            Assert.Equal(36, typeof(WorkspaceConfiguration).GetMethod("GetOldThresholdMonths", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wsc, new object[] { E1, db }));
            Assert.Empty(messages);
        }

        [Fact]
        public void PivotDate_FollowsTheSetting()
        {
            // Summary gives E1 a data date of 2024-06-15 and an acquisition time of 2024-07-01
            // 13:45.
            Summary(E1, 1);
            Func<string, DateTime> pivot = s => new WorkspaceConfiguration { PivotDateSetting = s }.GetRecentPivotDate(E1, db);

            // The acquisition pivot is expected without its time of day, 13:45 dropped. A
            // yyyy/MM/dd setting is read as that date. "15/03/2021" is expected to give today, the
            // same as "Today".
            Assert.Equal(new DateTime(2024, 7, 1), pivot("Acquisition Date"));
            Assert.Equal(new DateTime(2024, 6, 15), pivot("Data Date"));
            Assert.Equal(DateTime.Today, pivot("Today"));
            Assert.Equal(new DateTime(2021, 3, 15), pivot("2021/03/15"));
            Assert.Equal(DateTime.Today, pivot("15/03/2021"));
        }

        [Fact]
        public void MissingDevices_AreCreatedKeyedByMd5_DroppedOnesFound_AndCounted()
        {
            // The seed gives E1 two link-file rows for BBBB2222 with different times. AAAA1111
            // also appears as a disk volume serial of E1. There is one empty serial, one network
            // drive and one fixed drive opened, and a removable drive with no written time. GONE
            // is an existing at-risk device.
            Summary(E1, 1);
            Summary(E2, 1);
            Row("cfdevicesdisksvolumes", "evidencereference", E1, "serialnumberhex", "AAAA1111");
            Row("cflinkfiles", "evidencereference", E1, "volumeserial", "BBBB2222", "volumelabel", "USB", "userid", "bob", "drivetype", "Removable", "targetwritten", D("2024-05-01 10:00"));
            Row("cflinkfiles", "evidencereference", E1, "volumeserial", "BBBB2222", "volumelabel", "USB", "userid", "bob", "drivetype", "Removable", "targetwritten", D("2024-05-02 10:00"));
            Row("cflinkfiles", "evidencereference", E1, "volumeserial", "AAAA1111", "volumelabel", "C", "userid", "bob", "drivetype", "Fixed", "targetwritten", D("2024-05-02"));
            Row("cflinkfiles", "evidencereference", E1, "volumeserial", "", "userid", "bob", "drivetype", "Fixed", "targetwritten", D("2024-05-02"));
            Row("forensicviewopened", "evidencereference", E1, "drivename", @"\\server\share", "userid", "bob", "drivetype", "Network", "possiblelastaccesseddate", D("2024-05-03"));
            Row("forensicviewopened", "evidencereference", E1, "drivename", "D:", "userid", "bob", "drivetype", "Fixed", "possiblelastaccesseddate", D("2024-05-03"));
            Row("cflinkfiles", "evidencereference", E1, "volumeserial", "CCCC3333", "userid", "bob", "drivetype", "Removable");
            Row("forensicviewatriskdevices", "name", "GONE", "evidencereference", E1);

            // Running the step twice, then finding exactly three devices, shows a second run adds
            // no duplicates.
            Call("RecalculateMissingDevices", Ws, db);
            Call("RecalculateMissingDevices", Ws, db);

            // Rebuilds the expected device names as upper-case hex MD5 of the ASCII text. For the
            // USB drive the text is "1100001" + "USB" + "BBBB2222" + "bob" + "2024-05-02
            // 10:00:00": the later of its two times. The network share's text has no label or
            // serial.
            Func<string, string> md5 = s => string.Concat(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(s)).Select(b => b.ToString("X2")));
            // ToDictionary throws on a repeated name, so this also checks that names are unique. A
            // null found reads as null through the bool? cast.
            var devices = Sql("select name, found, sn, drivetype from eddsdbo.ForensicViewAtRiskDevices order by name").Rows.Cast<DataRow>()
                .ToDictionary(r => (string)r["name"], r => r["found"] as bool?);
            Assert.Equal(3, devices.Count);
            Assert.True(devices["GONE"]);
            Assert.Null(devices[md5(E1 + "USBBBBB2222bob2024-05-02 10:00:00")]);
            Assert.Null(devices[md5(E1 + @"\\server\sharebob2024-05-03 00:00:00")]);
            // E1 is expected to count 3, as many as the device rows carrying its reference (GONE
            // included), and E2, with no devices, 0.
            Assert.Equal(new[] { 3, 0 }, Sql("select missingdevices from eddsdbo.ForensicViewSummary order by artifactid").Rows.Cast<DataRow>().Select(r => (int)r[0]));
            Assert.DoesNotContain(messages, m => m.StartsWith("Error"));
        }

        [Fact]
        public void PostLoadAnalysis_RaisesEachRedFlag_CountsMissingDocs_AndMarksDone()
        {
            // E2 is not done loading and E4 has no data date. E3 has only a FAT32 entry created in
            // 2015.
            Summary(E1, 1);
            Summary(E2, 0);
            Summary(E3, 1);
            Summary(E4, 1, null);
            Row("cfed", "evidencereference", E1, "fullpath", @"C:\Users\bob\mail.pst", "extension", "PST", "ishidden", (short)1, "isfolder", (short)0, "maxdate", D("2024-05-01"), "userid", "bob", "maxlogicalsize", "2500000");
            Row("cfed", "evidencereference", E1, "fullpath", @"C:\Users\bob\old.ost", "extension", "ost", "ishidden", (short)1, "maxdate", D("2023-01-01"), "maxlogicalsize", "9000000");
            Row("cfed", "evidencereference", E1, "fullpath", @"C:\Users\bob\x.doc", "extension", "doc", "ishidden", (short)1, "maxdate", D("2024-06-01"), "maxlogicalsize", "900000");
            Row("cfed", "evidencereference", E1, "fullpath", @"C:\Users\bob\dir", "ishidden", (short)1, "isfolder", (short)1, "maxdate", D("2024-06-01"), "maxlogicalsize", "5000000");
            Row("cfed", "evidencereference", E1, "fullpath", @"C:\$Recycle.Bin\S-1-5-21\$R1.doc", "ishidden", (short)0, "maxdate", D("2024-06-01"), "userid", "eve");
            Row("cfed", "evidencereference", E1, "fullpath", @"Image\C\$MFT", "createddate", D("2024-04-01"));
            Row("cfrecyclebins", "evidencereference", E1, "recyclebinactivefile", 0, "recyclebinlastwritten", D("2024-06-10"), "recyclebinssid", "S-1-5-21-9", "recyclebinpath", @"C:\$Recycle.Bin\S-1-5-21-9");
            Row("cfsids", "evidencereference", E1, "sidfrombinary", "S-1-5-21-9", "useridclean", "carol");
            // With pivot "Data Date" (E1: 2024-06-15) and 3 recent months, the 2024-06-01 profile
            // is expected to be flagged as recently created and the 2019 one as old. The 2022
            // profile is expected to get no flag.
            Row("cfuserprofiles", "evidencereference", E1, "userprofilename", "olduser", "profilefoldercreated", D("2019-01-01"));
            Row("cfuserprofiles", "evidencereference", E1, "userprofilename", "newuser", "profilefoldercreated", D("2024-06-01"), "desktopfoldercreated", D("2024-05-20"));
            Row("cfuserprofiles", "evidencereference", E1, "userprofilename", "miduser", "profilefoldercreated", D("2022-01-01"));
            Row("cfdevicesdisksvolumes", "evidencereference", E1, "filesystemstring", "ext4", "totalcapacitygb", 20, "volumename", "C", "wincscdircreated", D("2024-05-01"));
            Row("cfdevicesdisksvolumes", "evidencereference", E1, "filesystemstring", "HFS+", "totalcapacitygb", 1);
            Row("cfdevicesdisksvolumes", "evidencereference", E1, "filesystemstring", "NTFS", "totalcapacitygb", 1);
            Row("cfdevicesdisksvolumes", "evidencereference", E1, "volumename", "Recovery", "wincscdircreated", D("2010-01-01"));
            Row("cfmounteddevices", "evidencereference", E1, "friendly", "VeraCrypt Volume", "drive", "V:");
            Row("cfregistryartefacts", "evidencereference", E1, "artefacttype", "InstallDate", "registrypath", @"HKLM\C\Windows", "value", "2024-04-20 10:00:00");
            Row("cfed", "evidencereference", E3, "filename", "FAT32", "fullpath", @"Image\D\FAT32", "createddate", D("2015-01-01"));
            Row("cfed", "evidencereference", E2, "fullpath", @"C:\a.pst", "extension", "pst", "ishidden", (short)1, "maxdate", D("2024-05-01"));
            Row("cfed", "evidencereference", E4, "fullpath", @"C:\a.pst", "extension", "pst", "ishidden", (short)1, "maxdate", D("2024-05-01"));

            Call("RunPostLoadAnalysis", Ws, db, Call("CheckAndGetWorkspaceConfiguration", Ws, db));

            // Each flag becomes one "evidence|flag name|type choice|user|severity" string. A null
            // user turns into an empty field, since DBNull prints as "". The list is sorted so the
            // comparison does not depend on row order.
            var flags = Sql("select f.evidencereference, f.redflagname, c.name, f.\"user\", f.severity from eddsdbo.ForensicViewRedFlag f join eddsdbo.choice c on c.artifactid = f.redflagtype")
                .Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).OrderBy(s => s).ToList();
            // Two Linux or Mac flags are expected from the ext4 and HFS+ volumes, and none from
            // NTFS. The 2023 .ost and the .doc give no mail flag.
            Assert.Equal(new[]
            {
                E1 + "|Linux or Mac Volume|Collection Flags||5", E1 + "|Linux or Mac Volume|Collection Flags||5",
                E1 + "|Old User Profile|Profile Integrity|olduser|1", E1 + "|Possible Recently Cleared Recycle Bin|Data Destruction||2",
                E1 + "|Recently Created User Profile|Profile Integrity|newuser|1", E1 + "|Recently deleted mail files|Outlook Integrity|bob|1",
                E1 + "|Recently Formatted Drive|System Integrity|SYSTEM|1", E1 + "|Recently Recycle Bin Activity|Data Destruction|eve|2",
                E1 + "|Veracrypt/Truecrypt Volume|Collection Flags||1", E3 + "|Very Old Installation or Drive|System Integrity|SYSTEM|1"
            }, flags);
            // The user of the emptied recycle bin comes from cfsids: its SID maps to carol.
            Assert.Contains("[User: carol", (string)Sql("select additionalinformation from eddsdbo.ForensicViewRedFlag where redflagname like 'Possible%'").Rows[0][0]);
            var summary = Sql("select artifactid, missingdocs, missingdocsmb, ispostloadanalysisdone from eddsdbo.ForensicViewSummary order by artifactid").Rows;
            // E1 gets its missing-document counts and the done mark. E2, not done loading, is
            // expected untouched, all nulls.
            Assert.Equal(new object[] { E1, 2, 2, true }, summary[0].ItemArray);
            Assert.Equal(new object[] { E2, DBNull.Value, DBNull.Value, DBNull.Value }, summary[1].ItemArray);
            // Evidence without a pivot date is left pending and gets no flags.
            Assert.Equal(DBNull.Value, summary[3]["ispostloadanalysisdone"]);
            // Exactly one message may contain "Error", and it must begin with this text exactly as
            // the agent writes it.
            Assert.StartsWith("Unable to get pivot dates for Evidence with aritfact id: " + E4, Assert.Single(messages, m => m.Contains("Error")));
        }

        [Fact]
        public void AdminTabs_AreShownOrHiddenBySetting()
        {
            // With tabs hidden, 15 tabs in all must have visible = 0, CFED and Forensic View Tree
            // among them, while Deletion Graph stays visible.
            Call("ShowOrHideAdminTabs", Ws, db, new WorkspaceConfiguration { ShowAdminTabs = false });
            Func<string, bool> visible = name => (bool)db.ExecuteSqlStatementAsDataTable("select visible from eddsdbo.tab where name = @name", new[] { new SqlParameter("@name", name) }).Rows[0][0];
            Assert.False(visible("CFED"));
            Assert.False(visible("Forensic View Tree"));
            Assert.True(visible("Deletion Graph"));
            Assert.Equal(15, (int)Sql("select count(*) from eddsdbo.tab where visible = 0").Rows[0][0]);

            // Showing the tabs again must restore the ones hidden before.
            Call("ShowOrHideAdminTabs", Ws, db, new WorkspaceConfiguration { ShowAdminTabs = true });
            Assert.True(visible("CFED"));
        }

        [Fact]
        public void RedFlagCounts_AreGroupedPerEvidence_AndResetToZero()
        {
            Summary(E1, 1);
            Summary(E2, 1);
            // Every count starts at 5, so a zero or a smaller number proves it was overwritten.
            db.ExecuteNonQuerySQLStatement("update eddsdbo.ForensicViewSummary set redflags = 5, profileintegrity = 5, otherflags = 5");
            // Six typed flags go in for E1, two of them Profile Integrity. The raw row below adds
            // a seventh with only an evidence reference and no type.
            foreach (var type in new[] { "Profile Integrity", "Profile Integrity", "Outlook Integrity", "System Integrity", "Data Destruction", "Collection Flags" })
                Call("CreateRedFlag", 1, Ws, E1, type, "flag", "", "", "");
            Row("forensicviewredflag", "evidencereference", E1);

            Call("RecalculateRedFlagCounts", Ws, db, new WorkspaceConfiguration());

            var counts = Sql("select redflags, profileintegrity, outlookintegrity, systemintegrity, otherflags from eddsdbo.ForensicViewSummary order by artifactid").Rows;
            // E1 is expected to total 7, all rows, including the untyped one. Its other-flags
            // count is 3: Data Destruction, Collection Flags and the untyped row. E2 has no flags
            // and is reset from 5 to 0.
            Assert.Equal(new object[] { 7, 2, 1, 1, 3 }, counts[0].ItemArray);
            Assert.Equal(new object[] { 0, 0, 0, 0, 0 }, counts[1].ItemArray);
        }
    }
}
