/*
 * Tests reading an export folder into the loader's in-memory tables. MakeExport writes three
 * tab-separated files into a new temp folder; each file has a header row of column names, then a
 * row of type names, then the data. Evidence builds the evidence details, and UploadTests reuses
 * both helpers. The test checks the folder tree built from file paths, the evidence reference
 * stamped on every row, the summary row, and type conversions, including a failed date that is
 * reported in the log.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using MileNix;
using Xunit;

namespace MileNix.Tests
{
    public class ExportTests
    {
        /// <summary>Writes a small export folder: a file tree, a volume and a red flag.</summary>
        internal static string MakeExport()
        {
            // The hyphen-free Guid keeps each run's folder separate.
            string dir = Path.Combine(Path.GetTempPath(), "milenix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // CFED holds one folder row and one file several path segments below it, which is
            // enough to make the tree below five nodes deep.
            File.WriteAllText(Path.Combine(dir, "CFED.tsv"),
                "FullPath\tFileName\tExtension\tisFolder\tIsHidden\tMaxDate\tMaxLogicalSize\n" +
                "string\tstring\tstring\tint\tint\tdate\tbigint\n" +
                "C:\\Users\tUsers\t\t1\t0\t2021-03-04 05:06:07\t0\n" +
                "C:\\Users\\Bob\\mail.pst\tmail.pst\tpst\t0\t1\t2021-03-05 10:00:00\t5000000\n");
            // The unparseable WinCSCDirCreated value is deliberate: the test expects a null cell
            // and a logged conversion error.
            File.WriteAllText(Path.Combine(dir, "CFDevicesDisksVolumes.tsv"),
                "ItemType\tVolumeName\tTotalCapacityGB\tWinCSCDirCreated\tIsPhysical\n" +
                "string\tstring\tint\tstring\tint\n" +
                "Volume\tC\t100\tnot a date\t1\n");
            File.WriteAllText(Path.Combine(dir, "RedFlags.tsv"),
                "RedFlagName\tRedFlagType\tSeverity\tDateFlagRaised\n" +
                "string\tstring\tint\tdate\n" +
                "Wiper found\tData Destruction\t3\t2021-03-06 00:00:00\n");
            return dir;
        }

        internal static EvidenceDetailsClass Evidence(string reference) => new EvidenceDetailsClass
        {
            EvidenceReference = reference, CustodianReference = "C1", CustodianFirstName = "Ann", CustodianSurname = "Lee",
            DateAcquired = new DateTime(2021, 3, 1), DataDate = new DateTime(2021, 3, 2)
        };

        [Fact]
        public void ReadingAnExportBuildsTreeStampsAndConverts()
        {
            string dir = MakeExport();
            // Drains messages from earlier tests, so that log holds only what this read writes.
            Logger.GetMessages();
            DataStorageClass ds = new Loader().ReadExport(dir, Evidence("EV-1"));
            string log = Logger.GetMessages();
            // The folder can be deleted here because the export is already in memory.
            Directory.Delete(dir, true);

            var tree = ds.DataTables["Forensic View Tree"].Rows.Cast<DataRow>()
                .Select(r => r["NodeID"] + ":" + r["ParentNodeID"] + ":" + r["NodeName"] + ":" + r["isFolder"] + ":" + r["HasChildren"]).ToArray();
            // The root is named after the evidence reference and has parent -1. The path then
            // splits into "C:", "Users" and the next folder, and the file ends the chain as the
            // only node with False for isFolder and HasChildren.
            Assert.Equal(new[] { "0:-1:EV-1:True:True", "1:0:C::True:True", "2:1:Users:True:True", "3:2:Bob:True:True", "4:3:mail.pst:False:False" }, tree);

            foreach (DataTable t in ds.DataTables.Values)
                foreach (DataRow r in t.Rows)
                    Assert.Equal("EV-1", r["Evidence Reference"]);
            DataRow summary = ds.DataTables["EvidenceInformation"].Rows.Cast<DataRow>().Single();
            // The summary row leaves Name null, whereas CFED rows get a 32-character lowercase hex
            // Name.
            Assert.True(summary.IsNull("Name"));
            Assert.Equal("Ann", summary["Custodian First Name"]);
            Assert.Equal(new DateTime(2021, 3, 1), summary["Date Acquired"]);
            Assert.Matches("^[0-9a-f]{32}$", (string)ds.DataTables["CFED"].Rows[0]["Name"]);

            DataTable cfed = ds.DataTables["CFED"];
            // The int-typed hidden flag becomes a bool column, while the bigint size stays the
            // string "5000000".
            Assert.Equal(typeof(bool), cfed.Columns["isHidden"].DataType);
            Assert.Equal("5000000", cfed.Rows[1]["MaxLogicalSize"]);
            DataRow volume = ds.DataTables["CFDevicesDisksVolumes"].Rows[0];
            Assert.Equal(true, volume["IsPhysical"]);
            Assert.True(volume.IsNull("WinCSCDirCreated"));
            Assert.Contains("Error converting string to DateTime (WinCSCDirCreated", log);
            // The column named RedFlagType in the file is read under the spaced name "Red Flag
            // Type".
            Assert.Equal("Data Destruction", ds.DataTables["RedFlags"].Rows[0]["Red Flag Type"]);
        }
    }
}
