/*
 * End-to-end tests of the loader: sign in, select a workspace, load the export written by
 * ExportTests, then query the workspace database to see what landed. The theory runs once over the
 * REST routes and once through the Import API, each time in its own workspace that is created with
 * the application and deleted in finally. Loading the same evidence reference a second time must
 * be refused. A wrong password must make sign-in return null in both modes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using PlatformApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MileNix.Tests
{
    /// <summary>
    /// Loads through the platform stand-in: the REST routes served over TLS on loopback (URL from
    /// MILENIX_REST_URL, default the local platform web) and the Import API stand-in.
    /// </summary>
    public class UploadTests
    {
        const string User = "milenix.test@example.com", Password = "Loader-Test-1";
        /// <summary>
        /// The environment variable overrides the default URL.
        /// </summary>
        static readonly string RestUrl = Environment.GetEnvironmentVariable("MILENIX_REST_URL") ?? "https://localhost:8443/Relativity.REST";

        static RelativityDetails Details(bool importApi, string password)
        {
            // New entropy is used on each call. The password is kept only as DPAPI ciphertext for
            // the current Windows user, so the loader must unprotect it with this same entropy
            // under the same user.
            byte[] entropy = Guid.NewGuid().ToByteArray();
            return new RelativityDetails
            {
                WebAPIURL = RestUrl.Replace("Relativity.REST", "RelativityWebAPI/"), RESTAPIURL = RestUrl, Username = User, Entropy = entropy,
                Password_Encrypted = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), entropy, DataProtectionScope.CurrentUser),
                UseImportAPI = importApi
            };
        }

        static DataTable Sql(int ws, string sql, params object[] values) { using (var c = Pg.Open(Pg.WorkspaceDatabase(ws))) return Pg.Query(c, sql, values); }

        [Theory]
        [InlineData(5000001, false)]
        [InlineData(5000002, true)]
        public void UploadLandsRowsLinkedAndCompleteAndRefusesTheSameReference(int ws, bool importApi)
        {
            // Deleting first clears a workspace left by an earlier failed run.
            Installer.DeleteWorkspace(ws);
            Installer.CreateWorkspace(ws, "MileNix test " + ws);
            Installer.InstallApplication(ws, AppSchema.LoadDefault());
            Users.Add(User, Password);
            string dir = ExportTests.MakeExport();
            try
            {
                Loader loader = new Loader();
                // SignIn returns workspaces keyed by id, and the new workspace must be among them.
                Assert.Contains(ws, loader.SignIn(Details(importApi, Password)).Keys);
                Assert.True(loader.SelectWorkspace(ws));
                // The logged messages become the failure text if the load returns false.
                Assert.True(loader.Load(dir, ExportTests.Evidence("EV-" + ws)), Logger.GetMessages());

                DataRow summary = Sql(ws, "select * from eddsdbo.forensicviewsummary").Rows.Cast<DataRow>().Single();
                Assert.Equal("EV-" + ws, summary["evidencereference"].ToString());
                Assert.Equal("Lee", summary["custodianlastname"].ToString());
                // The completion flag is stored as smallint, so it comes back as a short 1.
                Assert.Equal((short)1, summary["isloadingcomplete"]);
                int evidence = (int)summary["artifactid"];
                // Both CFED rows point at the summary's artifact id rather than holding the text
                // reference.
                Assert.Equal(new[] { evidence, evidence }, Sql(ws, "select evidencereference from eddsdbo.cfed").Rows.Cast<DataRow>().Select(r => (int)r[0]));
                // The five tree nodes are the same ones ExportTests builds in memory.
                Assert.Equal(5L, Sql(ws, "select count(*) from eddsdbo.forensicviewtree where evidencereference = @p0", evidence).Rows[0][0]);
                // Choice fields are stored as choice artifact ids, so the name is read through a
                // join.
                Assert.Equal("Data Destruction", Sql(ws, "select c.name from eddsdbo.forensicviewredflag r join eddsdbo.choice c on c.artifactid = r.redflagtype").Rows[0][0].ToString());
                Assert.Equal("Volume", Sql(ws, "select c.name from eddsdbo.cfdevicesdisksvolumes v join eddsdbo.choice c on c.artifactid = v.itemtype").Rows[0][0].ToString());
                // What the agent selects for its post-load analysis.
                Assert.Equal(evidence, Sql(ws, "select artifactid from eddsdbo.forensicviewsummary where coalesce(ispostloadanalysisdone,0)=0 and coalesce(isloadingcomplete,0)=1").Rows[0][0]);

                // The same reference a second time must fail, log "already loaded", and leave a
                // single summary row.
                Assert.False(loader.Load(dir, ExportTests.Evidence("EV-" + ws)));
                Assert.Contains("already loaded", Logger.GetMessages());
                Assert.Equal(1L, Sql(ws, "select count(*) from eddsdbo.forensicviewsummary").Rows[0][0]);
            }
            finally
            {
                Directory.Delete(dir, true);
                Installer.DeleteWorkspace(ws);
            }
        }

        [Fact]
        public void ABadPasswordFailsTheLogin()
        {
            // The account is added here too, because this test may run before the upload theory.
            Users.Add(User, Password);
            Assert.Null(new Loader().SignIn(Details(false, "wrong")));
            Assert.Null(new Loader().SignIn(Details(true, "wrong")));
            Assert.Contains("Invalid user name or password", Logger.GetMessages());
        }
    }
}
