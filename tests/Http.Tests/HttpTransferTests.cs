using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PlatformApi;
using PlatformWeb.Transfer;
using Relativity.Transfer;
using Relativity.Transfer.Http;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Http.Tests
{
    /// <summary>
    /// Transfers through the platform stand-in served over TLS on loopback (TRANSFER_WEB_URL, default the local platform web),
    /// in workspaces 6000101-6000199, removed with their files afterwards.
    /// </summary>
    public class HttpTransferTests
    {
        /// <summary>
        /// Users.Add registers this user in every workspace setup, and every client and service
        /// signs in with it by basic credentials.
        /// </summary>
        const string User = "http.test@example.com", Password = "Http-Test-1";
        /// <summary>
        /// TRANSFER_WEB_URL, when it is set, replaces the local address.
        /// </summary>
        static readonly Uri Web = new Uri(Environment.GetEnvironmentVariable("TRANSFER_WEB_URL") ?? "https://localhost:8443/");

        static ITransferClient Client(Uri host, int workspaceId)
        {
            // The three values must be exported under these exact contract names before
            // GetExportedValue can compose the ITransferClient from the HTTP assembly's catalog.
            var container = new CompositionContainer(new AssemblyCatalog(typeof(HttpTransferPathData).Assembly));
            container.ComposeExportedValue("RelativityConnectionInfo", new RelativityConnectionInfo(host, new BasicAuthenticationCredential(User, Password), workspaceId));
            container.ComposeExportedValue<ITransferLog>("Logger", new NullTransferLog());
            container.ComposeExportedValue<ClientConfiguration>("ClientConfiguration",
                new HttpClientConfiguration { HttpChunkSize = 1000, MaxHttpRetryAttempts = 1, MaxJobRetryAttempts = 0 });
            return container.GetExportedValue<ITransferClient>();
        }

        /// <summary>Runs the test in a new workspace with a folder of local files, removing both afterwards.</summary>
        static void InWorkspace(int workspaceId, Action<string, string> test)
        {
            Installer.CreateWorkspace(workspaceId, "HTTP transfer test " + workspaceId);
            Users.Add(User, Password);
            string local = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Http.Tests-" + Guid.NewGuid())).FullName;
            // For workspace 6000101 the remote folder is ShareUnc + "EDDS6000101\Http.Tests\".
            string remote = TransferStore.ShareUnc + "EDDS" + workspaceId + @"\Http.Tests\";
            try
            {
                test(local, remote);
            }
            finally
            {
                // This clean-up runs even when the test throws: the local folder is removed, then
                // the workspace's share folder through its local path if it exists, and the
                // workspace last.
                Directory.Delete(local, true);
                string share = TransferStore.ToLocal(TransferStore.ShareUnc + "EDDS" + workspaceId);
                if (Directory.Exists(share))
                    Directory.Delete(share, true);
                Installer.DeleteWorkspace(workspaceId);
            }
        }

        static ITransferResult Run(ITransferClient client, ITransferRequest request, params TransferPath[] paths)
        {
            // GetAwaiter().GetResult() blocks and rethrows the task's own exception rather than an
            // AggregateException, and the job is disposed once CompleteAsync has finished.
            using (ITransferJob job = client.CreateJobAsync(request).GetAwaiter().GetResult())
            {
                job.AddPaths(paths);
                return job.CompleteAsync().GetAwaiter().GetResult();
            }
        }

        static TransferPath Download(string remoteName, string localName)
        {
            var path = new TransferPath { SourcePath = remoteName, TargetFileName = localName };
            // SourcePath and RemoteGuid both start as the remote name, and the ArtifactId is -1.
            path.AddData(HttpTransferPathData.HttpTransferPathDataKey, new HttpTransferPathData { ArtifactId = -1, RemoteGuid = remoteName });
            return path;
        }

        [Fact]
        public void FilesUploadedInChunksComeBackWithTheSameContents()
        {
            InWorkspace(6000101, (local, remote) =>
            {
                // A fixed seed gives the same file contents on every run.
                var random = new Random(1);
                string[] files = new[] { 1, 1000, 2517 }.Select((size, i) =>
                {
                    string file = Path.Combine(local, "f" + i);
                    var bytes = new byte[size];
                    random.NextBytes(bytes);
                    File.WriteAllBytes(file, bytes);
                    return file;
                }).ToArray();
                // Each upload gets a fresh GUID as its remote name, and the download asks for that
                // name and writes the file back as f0, f1 or f2, so the files can be compared by
                // name.
                string[] names = files.Select(f => Guid.NewGuid().ToString()).ToArray();
                using (ITransferClient client = Client(Web, 6000101))
                {
                    ITransferResult up = Run(client, TransferRequest.ForUploadJob(remote), files.Select((f, i) => new TransferPath { SourcePath = f, TargetFileName = names[i] }).ToArray());
                    string back = Directory.CreateDirectory(Path.Combine(local, "back")).FullName;
                    ITransferResult down = Run(client, TransferRequest.ForDownloadJob(back), names.Select((n, i) => Download(n, "f" + i)).ToArray());

                    foreach (ITransferResult result in new[] { up, down })
                    {
                        Assert.Equal(TransferStatus.Successful, result.Status);
                        Assert.Equal(3, result.TotalTransferredFiles);
                        // 3518 is 1 + 1000 + 2517, the bytes of all three files in each direction.
                        Assert.Equal(3518, result.TotalTransferredBytes);
                    }
                    Assert.All(files, f => Assert.Equal(File.ReadAllBytes(f), File.ReadAllBytes(Path.Combine(back, Path.GetFileName(f)))));
                }
            });
        }

        [Fact]
        public void MissingPathsAreReportedAsIssuesAndTheOtherFilesStillMove()
        {
            InWorkspace(6000102, (local, remote) =>
            {
                string present = Path.Combine(local, "present"), missing = Path.Combine(local, "missing");
                File.WriteAllText(present, "here");
                using (ITransferClient client = Client(Web, 6000102))
                {
                    ITransferResult up = Run(client, TransferRequest.ForUploadJob(remote),
                        new TransferPath { SourcePath = present, TargetFileName = "present" }, new TransferPath { SourcePath = missing, TargetFileName = "missing" });
                    // Only the present file moves, and the missing one comes back as an issue that
                    // carries its source path.
                    Assert.Equal(1, up.TotalTransferredFiles);
                    Assert.Contains(up.Issues, i => i.Path?.SourcePath == missing);

                    // Without a target name the file takes the name of its rooted source path.
                    TransferPath unnamed = Download("present", null);
                    // RemoteGuid still says "present", so that content is fetched, while the file
                    // name "unnamed" is taken from the rooted SourcePath and the file is written
                    // straight into local, with no "elsewhere" folder.
                    unnamed.SourcePath = Path.Combine(local, "elsewhere", "unnamed");
                    ITransferResult down = Run(client, TransferRequest.ForDownloadJob(local), Download("present", "back"), Download("nothing-here", "nothing"), unnamed);
                    Assert.Equal("here", File.ReadAllText(Path.Combine(local, "back")));
                    Assert.Equal("here", File.ReadAllText(Path.Combine(local, "unnamed")));
                    // nothing-here was never uploaded, so it becomes an issue while the other two
                    // downloads still land.
                    Assert.Contains(down.Issues, i => i.Path?.SourcePath == "nothing-here");
                }
            });
        }

        [Fact]
        public void APoolsResourceServersAreNarrowedByTheCondition()
        {
            InWorkspace(6000104, (local, remote) =>
            {
                IResourcePoolService service = new ServiceFactory(new RelativityConnectionInfo(Web, new BasicAuthenticationCredential(User, Password), 6000104), new NullTransferLog()).CreateResourcePoolService();
                ResourcePool pool = service.GetResourcePoolsAsync(CancellationToken.None).GetAwaiter().GetResult().First();
                ResourceServer[] all = service.GetResourceServersAsync(pool, CancellationToken.None).GetAwaiter().GetResult().ToArray();
                // More than one server is needed, so that the filter can be seen to narrow the
                // list to one.
                Assert.True(all.Length > 1);
                // The condition 'Name' == '<name of all[1]>' must match exactly one server, the
                // one with all[1]'s artifact id.
                ResourceServer only = Assert.Single(service.GetResourceServersAsync(pool, $"'Name' == '{all[1].Name}'", CancellationToken.None).GetAwaiter().GetResult());
                Assert.Equal(all[1].ArtifactId, only.ArtifactId);
            });
        }

        [Fact]
        public void TheConnectionCheckPassesAgainstTheStandInAndFailsAgainstAClosedPort()
        {
            InWorkspace(6000103, (local, remote) =>
            {
                using (ITransferClient client = Client(Web, 6000103))
                {
                    IConnectionCheckResult passed = client.ExecConnectionCheckAsync(new DiagnosticsContext(), CancellationToken.None).GetAwaiter().GetResult();
                    Assert.True(passed.IsSuccessful, passed.Message);
                }

                // A free port is taken and released at once, so nothing listens on it when the
                // check runs.
                var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                listener.Start();
                int closedPort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                // The closed address is the platform URI with only its port replaced.
                var closed = new RelativityConnectionInfo(new UriBuilder(Web) { Port = closedPort }.Uri, new BasicAuthenticationCredential(User, Password), 6000103);
                using (var check = new HttpConnectionService(closed, new Workspace(), new HttpClientConfiguration { MaxHttpRetryAttempts = 1 }, new FileSystemService(), new NullTransferLog(), new DiagnosticsContext()))
                    Assert.False(check.ExecConnectionCheckAsync().GetAwaiter().GetResult().IsSuccessful);
            });
        }
    }
}
