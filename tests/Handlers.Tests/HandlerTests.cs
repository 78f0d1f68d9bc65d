/*
 * Tests the post-install handler and the mass-delete operation by running the platform host's Main
 * in process with command-line arguments and capturing its console output. Each test gets a
 * freshly created workspace. Helpers run SQL against the workspace database, seed two evidence
 * items across every table the delete touches, and count one item's rows per table. Tests assert
 * the exit code, the printed text and the rows left behind.
 */
using System;
using System.IO;
using System.Linq;
using PlatformApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Handlers.Tests
{
    /// <summary>
    /// Each test gets a new workspace 3000001 and runs the platform host's commands on it: install
    /// (post-install handler 006) and massop (mass operation 005).
    /// </summary>
    public class HandlerTests : IDisposable
    {
        /// <summary>
        /// A and B are the artifact ids of the two evidence items seeded by TwoEvidenceItems.
        /// </summary>
        const int Ws = 3000001, A = 3100001, B = 3100002;

        /// <summary>The tables 005 deletes from, in its order; the summary (by its own artifact id) is last.</summary>
        static readonly string[] Tables =
        {
            "forensicviewredflag", "forensicviewatrisk", "forensicviewwiping", "forensicviewopened", "forensicviewuseractivity",
            "forensicviewfilelist", "cfdevicesdisksvolumes", "cfrecyclebins", "cfuserprofiles", "cfsids", "cflinkfiles",
            "cfwipingtraces", "cfed", "cfregistryfiles", "cfregistryartefacts", "cfmounteddevices",
            "forensicviewstructuralintegrity", "forensicviewatriskdevices", "forensicviewtree", "forensicviewsummary"
        };

        public HandlerTests()
        {
            // Deleting first means a workspace left by an earlier failed run does not make
            // creation fail.
            Installer.DeleteWorkspace(Ws);
            Installer.CreateWorkspace(Ws, "Handler tests");
        }

        public void Dispose() => Installer.DeleteWorkspace(Ws);

        /// <summary>Runs the platform host with the arguments; returns its exit code and what it printed.</summary>
        static Tuple<int, string> Host(params object[] args)
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is redirected only for this call and restored in finally, even if
            // Main throws.
            Console.SetOut(output);
            // Arguments are turned into strings, so ints such as workspace and artifact ids can be
            // passed directly.
            try { return Tuple.Create(PlatformHost.Program.Main(args.Select(a => a.ToString()).ToArray()), output.ToString()); }
            finally { Console.SetOut(console); }
        }

        static object Sql(string sql, params object[] values)
        {
            // Opens a new connection for each statement and returns the first cell of the result.
            using (var c = Pg.Open(Pg.WorkspaceDatabase(Ws)))
                return Pg.Scalar(c, sql, values);
        }

        /// <summary>Installs the application; evidence items A and B get a summary and one row in every other table.</summary>
        static void TwoEvidenceItems()
        {
            // The install must succeed first, because it is what creates the tables filled below.
            Assert.Equal(0, Host("install", Ws).Item1);
            Sql("insert into eddsdbo.forensicviewsummary (artifactid) values (@p0), (@p1)", A, B);
            // Take(19) skips the last table, forensicviewsummary, which was filled above by
            // artifact id. Every other table gets one row for A and one for B through unnest, each
            // with a new id from the sequence.
            foreach (string t in Tables.Take(19))
                Sql("insert into eddsdbo." + t + " (artifactid, evidencereference) select nextval('eddsdbo.artifactid_seq'), unnest(@p0)", new[] { A, B });
        }

        /// <summary>The evidence item's row count in each table but the one left out.</summary>
        static long[] RowsOf(int id, string leftOut = null) => Tables.Where(t => t != leftOut)
            .Select(t => (long)Sql("select count(*) from eddsdbo." + t + " where " + (t == "forensicviewsummary" ? "artifactid" : "evidencereference") + " = @p0", id))
            .ToArray();

        [Fact]
        public void Install_CreatesTheSixSettingsOnce()
        {
            // Running install twice checks that the second run creates nothing and prints no
            // PostInstall line.
            var first = Host("install", Ws);
            var second = Host("install", Ws);

            Assert.Equal(0, first.Item1);
            Assert.EndsWith("[DalteNixPostInstallEventHandler] Successfully created config setting entries\n", first.Item2);
            Assert.Equal(0, second.Item1);
            Assert.DoesNotContain("PostInstall", second.Item2);

            // string_agg orders by setting name, so the six name|value pairs appear
            // alphabetically.
            Assert.Equal("Do Delete All|false, Graph History Months|3, Graph Pivot Date|Acquisition Date, Old Threshold|36, Pivot Date For Recent|Data Date, Recent History Months|3",
                Sql("select string_agg(settingname || '|' || value, ', ' order by settingname) from eddsdbo.forensicviewconfiguration"));
        }

        [Fact]
        public void Install_ReportsAFailedSettingAndStillCreatesTheOthers()
        {
            // The pre-made table rejects the value 'false', so only the "Do Delete All" setting
            // fails. The handler exits with 1 but still inserts the other five.
            Sql("create table eddsdbo.forensicviewconfiguration (artifactid int primary key, value text check (value <> 'false'))");

            var run = Host("install", Ws);

            Assert.Equal(1, run.Item1);
            Assert.Contains("[DalteNixPostInstallEventHandler] failed: Error: 23514: new row for relation \"forensicviewconfiguration\" violates check constraint", run.Item2);
            Assert.Equal(5L, Sql("select count(*) from eddsdbo.forensicviewconfiguration"));
        }

        [Fact]
        public void MassDelete_RemovesOneEvidenceItemsRowsAndKeepsTheOthers()
        {
            TwoEvidenceItems();

            // Only A is named, so the counts for B below must stay at one per table.
            var run = Host("massop", Ws, "Delete Evidence Item", A);

            Assert.Equal(0, run.Item1);
            Assert.Contains("  status: Finished deleting for artifact id 3100001\n  count: 1\nDoBatch: success\nPostMassOperation: success", run.Item2);
            Assert.All(RowsOf(A), n => Assert.Equal(0, n));
            Assert.All(RowsOf(B), n => Assert.Equal(1, n));
        }

        [Theory]
        [InlineData("drop table eddsdbo.cfsids",
            "Mass delete failed: 42P01: relation \"eddsdbo.cfsids\" does not exist select artifactid from eddsdbo.CFSids where [EvidenceReference] = 3100001")]
        [InlineData("update eddsdbo.objecttype set tablename = 'gone' where name = 'CFSids'",
            "Deletion for evidence artifactid 3100001 FAILED: 42P01: relation \"eddsdbo.gone\" does not exist")]
        public void MassDelete_StopsTheBatchAtAFailingTableWithTheMessage(string breakIt, string message)
        {
            TwoEvidenceItems();
            // Breaks cfsids, either by dropping the table or by pointing its object type at a
            // table that does not exist.
            Sql(breakIt);

            // Both items are requested, but the batch stops at the first failure while deleting A,
            // so B is never touched.
            var run = Host("massop", Ws, "Delete Evidence Item", A, B);

            Assert.Equal(1, run.Item1);
            Assert.EndsWith("DoBatch: failed: " + message + "\n", run.Item2);
            // cfsids is the tenth table in Tables. For A, the nine tables before it are emptied
            // (0), and the ten after it, including the summary, still hold their row (1).
            Assert.Equal(Enumerable.Repeat(0L, 9).Concat(Enumerable.Repeat(1L, 10)), RowsOf(A, "cfsids"));
            Assert.All(RowsOf(B, "cfsids"), n => Assert.Equal(1, n));
        }
    }
}
