/*
 * Runs an upload-then-download round trip against a workspace with the HTTP transfer client. Main
 * checks the arguments and maps the outcome to an exit code. RunAsync writes five random files to
 * a new temp folder and reads the workspace's default file location over REST. It then uploads the
 * files under GUID names and downloads them by those names into a subfolder. CreateClient composes
 * the client through MEF, RunJobAsync drives one job and prints its statistics, and the local temp
 * folder is deleted in every case.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Relativity.Transfer;
using Relativity.Transfer.Http;

namespace HttpTransferExample
{
    /// <summary>
    /// The host's part of an HTTP transfer: composes the HTTP client, uploads a folder of new files into the workspace's
    /// file share and downloads them back, printing each job's statistics and whether the contents came back equal.
    /// usage: HttpTransferExample &lt;platform url&gt; &lt;workspace id&gt; &lt;e-mail&gt; &lt;password&gt;
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The exit code is 2 for wrong usage and 1 for any exception or unequal round trip; it
            // is 0 only when both jobs succeed and the contents match.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: HttpTransferExample <platform url, e.g. https://localhost:8443/> <workspace id> <e-mail> <password>");
                return 2;
            }

            try
            {
                // A malformed URL or workspace id throws here, and the catch below turns that into
                // exit code 1 with the message.
                return RunAsync(new Uri(args[0]), int.Parse(args[1]), args[2], args[3]).GetAwaiter().GetResult() ? 0 : 1;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Failed: " + e.Message);
                return 1;
            }
        }

        static async Task<bool> RunAsync(Uri host, int workspaceId, string user, string password)
        {
            var connection = new RelativityConnectionInfo(host, new BasicAuthenticationCredential(user, password), workspaceId);
            // The GUID-named folder keeps separate runs apart, and 'back' sits inside it so that
            // the recursive delete in the finally block removes the downloads too.
            string source = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "HttpTransferExample-" + Guid.NewGuid())).FullName;
            string back = Directory.CreateDirectory(Path.Combine(source, "back")).FullName;
            var random = new Random();
            // The five files are named file1.bin to file5.bin; each holds 1 to 299999 random
            // bytes, because Random.Next excludes its upper bound.
            var files = Enumerable.Range(1, 5).Select(i => Path.Combine(source, "file" + i + ".bin")).ToList();
            foreach (string file in files)
            {
                var bytes = new byte[random.Next(1, 300000)];
                random.NextBytes(bytes);
                File.WriteAllBytes(file, bytes);
            }

            try
            {
                string fileShare = await DefaultFileLocationAsync(host, workspaceId, user, password);
                // The location is joined directly to "EDDS" plus the workspace id, as in
                // "\\srv\files\" + "EDDS1017" + "\HttpTransferExample\", so it forms a valid
                // folder only when the location ends with a backslash.
                string target = fileShare + "EDDS" + workspaceId + @"\HttpTransferExample\";
                // Each local file gets a new GUID as its remote name, so reruns never overwrite
                // earlier uploads, and the download finds each file by that name.
                var remoteNames = files.ToDictionary(f => f, f => Guid.NewGuid().ToString());
                using (ITransferClient client = CreateClient(connection))
                {
                    // Both jobs share one client and are awaited in order, so the download starts
                    // only after the upload job has completed; the upload status is only checked
                    // at the end.
                    ITransferResult upload = await RunJobAsync(client, TransferRequest.ForUploadJob(target, Context()), files.Select(f =>
                        new TransferPath { SourcePath = f, TargetFileName = remoteNames[f] }));
                    ITransferResult download = await RunJobAsync(client, TransferRequest.ForDownloadJob(back, Context()), files.Select(f =>
                    {
                        // The source is the remote GUID name under the target folder, and the
                        // target keeps the original file name, which the content comparison below
                        // relies on.
                        var path = new TransferPath { SourcePath = target + remoteNames[f], TargetFileName = Path.GetFileName(f) };
                        // The HTTP path data carries the GUID remote name, ArtifactId -1 and a
                        // native-file export type for the client to fetch the file by.
                        path.AddData(HttpTransferPathData.HttpTransferPathDataKey, new HttpTransferPathData { ArtifactId = -1, RemoteGuid = remoteNames[f], ExportType = ExportType.NativeFile });
                        return path;
                    }));
                    // Every original is compared byte for byte with its downloaded copy; a file
                    // missing from 'back' makes ReadAllBytes throw, which Main reports as a
                    // failure.
                    bool equal = files.All(f => File.ReadAllBytes(f).SequenceEqual(File.ReadAllBytes(Path.Combine(back, Path.GetFileName(f)))));
                    Console.WriteLine("Contents equal after the round trip: " + equal);
                    return equal && upload.Status == TransferStatus.Successful && download.Status == TransferStatus.Successful;
                }
            }
            finally
            {
                // This runs even after a failure and removes the local sources and downloads; the
                // uploaded copies on the file share are left in place.
                Directory.Delete(source, true);
            }
        }

        /// <summary>The HTTP client, composed by MEF from the connection, a log and the configuration.</summary>
        static ITransferClient CreateClient(RelativityConnectionInfo connection)
        {
            // The catalog scans the HTTP client's assembly; GetExportedValue throws unless
            // composition yields exactly one ITransferClient export.
            var container = new CompositionContainer(new AssemblyCatalog(typeof(HttpTransferPathData).Assembly));
            // The contract names given here are the ones the client's imports are matched against
            // during composition.
            container.ComposeExportedValue("RelativityConnectionInfo", connection);
            container.ComposeExportedValue<ITransferLog>("Logger", new NullTransferLog());
            container.ComposeExportedValue<ClientConfiguration>("ClientConfiguration", new HttpClientConfiguration());
            return container.GetExportedValue<ITransferClient>();
        }

        static TransferContext Context()
        {
            var context = new TransferContext();
            // Each job gets its own context, so path issues are printed as they occur during that
            // job.
            context.TransferPathIssue += (sender, e) => Console.WriteLine("  issue: " + e.Issue.Message);
            return context;
        }

        static async Task<ITransferResult> RunJobAsync(ITransferClient client, ITransferRequest request, System.Collections.Generic.IEnumerable<TransferPath> paths)
        {
            // The paths are added in one call before completion is awaited, and the job is
            // disposed only after its result has been printed.
            using (ITransferJob job = await client.CreateJobAsync(request))
            {
                job.AddPaths(paths);
                ITransferResult result = await job.CompleteAsync();
                Console.WriteLine($"{request.Direction}: {result.Status}, {result.TotalTransferredFiles} files, {result.TotalTransferredBytes} bytes, "
                    + $"{result.TotalFailedFiles} failed, {result.Issues.Count} issues, {result.Elapsed.TotalSeconds:0.00} s, {result.TransferRateMbps:0.00} Mbps");
                return result;
            }
        }

        /// <summary>The workspace's default file location, from the platform's workspace query.</summary>
        static async Task<string> DefaultFileLocationAsync(Uri host, int workspaceId, string user, string password)
        {
            // A separate HttpClient with Basic authentication queries the same QueryResult
            // endpoint that WorkspaceService posts to, asking only for Default File Location.
            using (var http = new HttpClient())
            {
                http.DefaultRequestHeaders.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
                http.DefaultRequestHeaders.Add("X-CSRF-Header", "-");
                var body = new JObject { ["condition"] = "'Case Artifact ID' == " + workspaceId, ["fields"] = new JArray("Default File Location") };
                HttpResponseMessage response = await http.PostAsync(new Uri(host, "Relativity.REST/Relativity/Workspace/QueryResult"), new StringContent(body.ToString(), Encoding.UTF8, "application/json"));
                response.EnsureSuccessStatusCode();
                // If no row has the id, First throws; the exception reaches Main and becomes exit
                // code 1.
                JToken workspace = JObject.Parse(await response.Content.ReadAsStringAsync())["Results"].First(r => (int)r["Case Artifact ID"] == workspaceId);
                return (string)workspace["Default File Location"];
            }
        }
    }
}
