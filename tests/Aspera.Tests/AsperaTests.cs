/*
 * Tests of the Aspera transfer library, covering four areas: a persistent upload through the FASP
 * proxy, the aspera.conf builder, the mapping of error codes, and the diagnostics service against
 * loopback ports. In the session test, the private Handler receives the listener's events. It
 * records a resolved status for each finished or failed file, adds an issue for each failed file,
 * and keeps the session statistics. The session end also sets the event that WaitStopJob waits on.
 * The test therefore adds its paths, locks the persistent session, waits for the stop event and
 * stops the listener before it reads what Handler has gathered.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Aspera.Transfer;
using Relativity.Transfer;
using Relativity.Transfer.Aspera;
using Relativity.Transfer.Aspera.Issues;
using Relativity.Transfer.Aspera.Paths;
using Relativity.Transfer.Aspera.Resources;
using Relativity.Transfer.Paths;
using Xunit;

namespace Aspera.Tests
{
	public class AsperaTests
	{
		[Fact]
		public void SessionThroughProxyGivesCoreStatusesAndIssues()
		{
			var configuration = new AsperaClientConfiguration();
			// Statuses that Handler records pass through this resolver, which wraps the core
			// PathStatusResolver built on the same configuration that the checker uses.
			var resolver = new AsperaPathStatusResolver(new PathStatusResolver(configuration));
			var checker = new RetryablePathStatusChecker(configuration);
			var handler = new Handler(resolver, checker);
			using (var temp = new TempDirectory())
			using (var proxy = new AsperaFaspProxy(new NullTransferLog(), configuration, new FileSystemService()))
			using (var listener = new AsperaEventListener(CancellationToken.None, handler))
			{
				temp.Create();
				string target = Path.Combine(temp.Directory, "target");
				// a.txt and b.bin are written below, while missing.txt never is, so its transfer
				// ends as FileNotFound and gives the one file issue checked later.
				string[] sources = new[] { "a.txt", "b.bin", "missing.txt" }.Select(x => Path.Combine(temp.Directory, x)).ToArray();
				File.WriteAllText(sources[0], "alpha");
				File.WriteAllBytes(sources[1], new byte[] { 1, 2, 3 });
				proxy.SetupRuntime();

				// The job order is persistent, so paths are added with AddPersistentPath after the
				// session has started, each with the same target folder.
				Guid sessionId = proxy.StartTransfer(new JobOrder { Persistent = true }, Guid.NewGuid(), 0, listener);
				foreach (string source in sources)
				{
					proxy.AddPersistentPath(sessionId, new TransferPath { SourcePath = source, TargetPath = target, Direction = TransferDirection.Upload });
				}

				// Locking comes before the wait, and WaitStopJob asserts that a SESSION_DONE or
				// SESSION_FAILED event arrived within 30 seconds, since only those set Handler's
				// stop event.
				proxy.LockPersistentSession(sessionId);
				handler.WaitStopJob(CancellationToken.None, TimeSpan.FromSeconds(30));
				listener.StopListening(TimeSpan.FromSeconds(5));

				Assert.Equal("alpha", File.ReadAllText(Path.Combine(target, "a.txt")));
				Assert.Equal(3, new FileInfo(Path.Combine(target, "b.bin")).Length);
				Assert.Equal(TransferPathStatus.Successful, handler.Statuses[sources[0]]);
				// For b.bin the test asserts only that its status counts as completed, not that it
				// equals Successful.
				Assert.True(checker.IsCompleted(handler.Statuses[sources[1]]));
				Assert.Equal(TransferPathStatus.FileNotFound, handler.Statuses[sources[2]]);
				Assert.True(checker.IsRetrayable(handler.Statuses[sources[2]]));

				// Handler adds an issue only for files whose state is FILE_STATE_FAILED, so the
				// two files that exist add none and the missing one adds exactly one, with code 4
				// and the same message that ErrorHelperMapsCodes expects for code 4.
				ITransferIssue fileIssue = Assert.Single(handler.Issues);
				Assert.Equal(4, fileIssue.Code);
				Assert.Equal("No such file or directory.", fileIssue.Message);
				// The session-level issue is built from the SessionStats that Handler stored at
				// the session's end, and it must carry code 27 and be retryable.
				ITransferIssue sessionIssue = new AsperaTransferIssueBuilder(checker, resolver).CreateFromStatistics(handler.SessionStats).Build();
				Assert.Equal(27, sessionIssue.Code);
				Assert.True(sessionIssue.IsRetryable);

				Assert.Contains(sessionId, proxy.GetSessionIds());
				// Locking a session that has finished throws a fatal TransferException, whose
				// message wraps "Transfer already completed: " and the session id in
				// AsperaClientFaspManagerExceptionMessage.
				TransferException locked = Assert.Throws<TransferException>(() => proxy.LockPersistentSession(sessionId));
				Assert.True(locked.Fatal);
				Assert.Equal(string.Format(AsperaStrings.AsperaClientFaspManagerExceptionMessage, "Transfer already completed: " + sessionId), locked.Message);
				// The finished session stays in GetSessionIds until it is removed explicitly.
				proxy.RemoveSession(sessionId);
				Assert.DoesNotContain(sessionId, proxy.GetSessionIds());
			}
		}

		[Fact]
		public void ConfBuilderWritesSettingsAndKeepsAnUpToDateFile()
		{
			using (var temp = new TempDirectory())
			{
				temp.Create();
				var paths = new AsperaRuntimePaths(temp.Directory, false);
				var configuration = new AsperaClientConfiguration { MetaThreadCount = 2, WriteThreadCount = 3, ResumeSuffix = ".res" };
				new AsperaConfBuilder(paths).Build(configuration);
				// Build writes the file under etc in the runtime folder, the same file that
				// paths.AsperaConfigFile names in the steps below.
				string text = File.ReadAllText(Path.Combine(temp.Directory, "etc", "aspera.conf"));
				Assert.StartsWith("<?xml version='1.0'", text);
				Assert.Contains("<meta_threads>2</meta_threads>", text);
				Assert.Contains("<write_threads>3</write_threads>", text);
				Assert.Contains("<resume_suffix>.res</resume_suffix>", text);

				// Only letter case differs: the file counts as up to date and stays.
				File.WriteAllText(paths.AsperaConfigFile, text.ToUpperInvariant());
				new AsperaConfBuilder(paths).Build(configuration);
				Assert.Equal(text.ToUpperInvariant(), File.ReadAllText(paths.AsperaConfigFile));

				// Changing a setting makes the next Build replace the file, as the new
				// write_threads value shows.
				configuration.WriteThreadCount = 5;
				new AsperaConfBuilder(paths).Build(configuration);
				Assert.Contains("<write_threads>5</write_threads>", File.ReadAllText(paths.AsperaConfigFile));

				// A serialized configuration comes back with the same settings and nothing else.
				var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				var stream = new MemoryStream();
				formatter.Serialize(stream, configuration);
				stream.Position = 0;
				Assert.Equal(configuration, (AsperaClientConfiguration)formatter.Deserialize(stream));
			}
		}

		[Fact]
		public void ErrorHelperMapsCodes()
		{
			// Code 5 is split by its text: the not-enough-space text gives NoSpaceLeftError and
			// any other text, here "denied", gives NoPermissionsError.
			Assert.Equal("No such file or directory.", AsperaErrorHelper.GetErrorMessage(4, null));
			Assert.Equal(AsperaStrings.NoSpaceLeftError, AsperaErrorHelper.GetErrorMessage(5, AsperaStrings.ThereIsNotEnoughtSpaceError));
			Assert.Equal(AsperaStrings.NoPermissionsError, AsperaErrorHelper.GetErrorMessage(5, "denied"));
			// Code 99 gives its fixed message whatever text comes with it, while 50 has no mapping
			// and falls back to DefaultErrorMessage.
			Assert.Equal("This transfer ID was not found.", AsperaErrorHelper.GetErrorMessage(99, "x"));
			Assert.Equal(AsperaErrorHelper.DefaultErrorMessage, AsperaErrorHelper.GetErrorMessage(50, null));

			var configuration = new AsperaClientConfiguration();
			// Code 41 is an invalid path and is Fatal by default, and setting BadPathErrorsRetry
			// drops only the Fatal flag.
			Assert.Equal(IssueAttributes.InvalidPath | IssueAttributes.Fatal, AsperaErrorHelper.GetIssueAttributes(41, null, configuration));
			configuration.BadPathErrorsRetry = true;
			Assert.Equal(IssueAttributes.InvalidPath, AsperaErrorHelper.GetIssueAttributes(41, null, configuration));
			Assert.Equal(IssueAttributes.Io | IssueAttributes.Timeout, AsperaErrorHelper.GetIssueAttributes(15, null, configuration));
			// A null code gives no attributes at all.
			Assert.Equal(IssueAttributes.None, AsperaErrorHelper.GetIssueAttributes(null, null, configuration));
			Assert.True(AsperaErrorHelper.IsAuthenticationError(19));
			Assert.False(AsperaErrorHelper.IsLicenseError(int.MaxValue));
		}

		[Fact]
		public void DiagnosticsReportMissingAscpAndClosedSshPort()
		{
			// A TCP listener on loopback stands in at the SSH port, then that port is closed.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// Port 0 lets the system pick a free port, and the port read back here is the one the
			// checks use as TcpPort.
			int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
			var configuration = new AsperaClientConfiguration { TcpPort = closedPort };
			configuration.Credential = new Credential(1, "test", "Aspera", new Dictionary<string, string> { { "url", "localhost" }, { "accountName", "user" }, { "accountPassword", "secret" } });
			var connectionInfo = new RelativityConnectionInfo(new Uri("https://localhost/"), new BasicAuthenticationCredential("user", "secret"), 1000);
			var service = new AsperaDiagnosticsService(connectionInfo, configuration, new DiagnosticsContext(), new FileSystemService(), new NullTransferLog());

			// The ascp upload fails, the SSH and UDP port checks pass: the ascp step's message stays.
			ISupportCheckResult connectivity = service.TestConnectivityAsync("/FTA/Test", CancellationToken.None).Result;
			// The connectivity check ran while the listener was open, and stopping it now leaves
			// nothing on the port for TestPortsAsync.
			listener.Stop();
			// The expected message is AsperaTestConnectionExceptionMessage formatted with the
			// Win32Exception type, the failure that the ascp step gives here.
			Assert.Equal(string.Format(AsperaStrings.AsperaTestConnectionExceptionMessage, typeof(System.ComponentModel.Win32Exception)), connectivity.ErrorMessage);

			ISupportCheckResult ports = service.TestPortsAsync(CancellationToken.None).Result;
			Assert.False(ports.IsSupported);
			// The failure message names the closed port, formatted into
			// AsperaTestConnectionFailedInvalidPortOrBlockedMessage.
			Assert.Equal(string.Format(AsperaStrings.AsperaTestConnectionFailedInvalidPortOrBlockedMessage, closedPort), ports.ErrorMessage);
		}

		/// <summary>
		/// Gathers what the session test asserts on, with collections that allow concurrent adds,
		/// and signals the end of the session through a reset event.
		/// </summary>
		private sealed class Handler : IAsperaEventHandler
		{
			private readonly IAsperaPathStatusResolver resolver;
			private readonly IPathStatusChecker checker;
			private readonly ManualResetEventSlim stopped = new ManualResetEventSlim();

			public Handler(IAsperaPathStatusResolver resolver, IPathStatusChecker checker)
			{
				this.resolver = resolver;
				this.checker = checker;
			}

			/// <summary>
			/// Keyed by FileStats.name, which the test looks up by the full source path that it
			/// added.
			/// </summary>
			public ConcurrentDictionary<string, TransferPathStatus> Statuses { get; } = new ConcurrentDictionary<string, TransferPathStatus>();

			public ConcurrentBag<ITransferIssue> Issues { get; } = new ConcurrentBag<ITransferIssue>();

			public SessionStats SessionStats { get; private set; }

			/// <summary>
			/// A fixed answer, since no event handled below changes the transfer status.
			/// </summary>
			public TransferStatus GetTransferStatus() => TransferStatus.NotStarted;

			public void HandleEvent(AsperaEvent asperaEvent)
			{
				switch (asperaEvent.TransferEvent)
				{
					case TransferEvent.FILE_DONE:
					case TransferEvent.FILE_FAILED:
						// Done and failed files both get a resolved status, and a later event for
						// the same name overwrites the earlier one.
						this.Statuses[asperaEvent.FileStats.name] = this.resolver.Resolve(asperaEvent.FileStats);
						if (asperaEvent.FileStats.state == FileState.FILE_STATE_FAILED)
						{
							this.Issues.Add(new AsperaTransferIssueBuilder(this.checker, this.resolver).CreateFromStatistics(asperaEvent.FileStats).Build());
						}

						break;
					case TransferEvent.SESSION_DONE:
					case TransferEvent.SESSION_FAILED:
						// SessionStats is stored before the event is set, so the test reads it
						// once WaitStopJob has returned.
						this.SessionStats = asperaEvent.SessionStats;
						this.stopped.Set();
						break;
				}
			}

			/// <summary>
			/// Nothing is awaited at the start of the job.
			/// </summary>
			public void WaitStartJob(CancellationToken token, TimeSpan timeout)
			{
			}

			/// <summary>
			/// Wait returns false on a timeout, which fails the assertion, and it throws if the
			/// token is cancelled.
			/// </summary>
			public void WaitStopJob(CancellationToken token, TimeSpan timeout) => Assert.True(this.stopped.Wait(timeout, token));
		}
	}
}
