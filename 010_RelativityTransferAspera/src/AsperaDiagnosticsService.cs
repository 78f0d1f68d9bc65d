/*
 * Runs connection diagnostics against an Aspera server by building an ascp command line, launching
 * the engine process with retries, and collecting its output and log lines into a
 * SupportCheckResult. TestConnectivityAsync uploads a small generated file and then downloads it
 * back, and falls back to port checks when either transfer reports an error. After a successful
 * transfer, an upload can be confirmed through the Aspera Node API, and the remote file can then
 * be deleted. A file share found through a Relativity search, or one set in configuration,
 * supplies the Node credential for both steps. All steps share one result object: each step sets
 * IsSupported and ErrorMessage, and an empty ErrorMessage is what lets the next step run.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Relativity.Transfer.Aspera.Resources;
using Relativity.Transfer.Dto;

namespace Relativity.Transfer.Aspera
{
	internal partial class AsperaDiagnosticsService
	{
		/// <summary>
		/// Default for MaxTimeoutSeconds; 120 seconds becomes 120000 ms for both the process wait
		/// and the UDP receive timeout.
		/// </summary>
		public const int DefaultMaxTimeoutSeconds = 120;

		/// <summary>
		/// ExecProcess looks for this file inside the temp directory that the command line passes
		/// with -L.
		/// </summary>
		public const string AsperaLogFileName = "aspera-scp-transfer.log";

		private const int SuccessfulExitCode = 0;

		private readonly AsperaClientConfiguration configuration;

		private readonly DiagnosticsContext diagnosticContext;

		private readonly IFileSystemService fileSystemService;

		private readonly RelativityConnectionInfo relativityConnectionInfo;

		private readonly AsperaCredential asperaCredential;

		private readonly ITransferLog transferLog;

		public AsperaDiagnosticsService(RelativityConnectionInfo relativityConnectionInfo, AsperaClientConfiguration configuration, DiagnosticsContext context, IFileSystemService fileSystemService, ITransferLog log)
		{
			if (relativityConnectionInfo == null)
			{
				throw new ArgumentNullException("relativityConnectionInfo");
			}

			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			if (fileSystemService == null)
			{
				throw new ArgumentNullException("fileSystemService");
			}

			if (log == null)
			{
				throw new ArgumentNullException("log");
			}

			// Set before any test runs; callers may change it afterwards through the public
			// setter.
			MaxTimeoutSeconds = DefaultMaxTimeoutSeconds;
			this.relativityConnectionInfo = relativityConnectionInfo;
			this.configuration = configuration;
			this.diagnosticContext = context;
			this.fileSystemService = fileSystemService;
			this.transferLog = log;
			// Built once and shared by every check, so the host, user name and password all come
			// from configuration.Credential.
			this.asperaCredential = new AsperaCredential(configuration.Credential);
		}

		/// <summary>
		/// Seconds, multiplied by 1000 where used; a large value can overflow the int millisecond
		/// product.
		/// </summary>
		public int MaxTimeoutSeconds { get; set; }

		public Task<ISupportCheckResult> TestConnectivityAsync(CancellationToken token)
		{
			// Uses the configured destination path, which must be non-empty or the overload below
			// throws.
			return this.TestConnectivityAsync(this.configuration.TestConnectionDestinationPath, token);
		}

		public Task<ISupportCheckResult> TestConnectivityAsync(string targetPath, CancellationToken token)
		{
			// Thrown on the calling thread before any task is started, not through the returned
			// task.
			if (string.IsNullOrEmpty(targetPath))
			{
				throw new ArgumentNullException("targetPath");
			}

			return Task.Run<ISupportCheckResult>(
				async () =>
				{
					// Dispose runs once all checks finish, whether they pass or fail.
					using (TempDirectory tempDirectory = new TempDirectory())
					{
						SupportCheckResult result = new SupportCheckResult();

						tempDirectory.Create();

						// The same name is used for the local upload source, the remote file and
						// the downloaded copy.
						string fileName = GetTestUploadFileName();

						var uploadTestPath = new TransferPath()
						{
							SourcePath = CreateTestUploadFile(tempDirectory, fileName),
							TargetPath = targetPath,
							Direction = TransferDirection.Upload
						};

						// Upload is not asked to delete its remote file because the download below
						// still needs to fetch it.
						await PerformZeroByteTransferAsync(tempDirectory, uploadTestPath, result, false, token).ConfigureAwait(false);

						// An empty message means the upload, and any upload verification,
						// succeeded.
						if (string.IsNullOrEmpty(result.ErrorMessage))
						{
							var downloadTestPath = new TransferPath()
							{
								SourcePath = PathHelper.CombineUnix(targetPath, fileName),
								TargetPath = tempDirectory.Directory,
								Direction = TransferDirection.Download
							};

							// Download passes true so the remote test file can be removed after a
							// successful fetch.
							await PerformZeroByteTransferAsync(tempDirectory, downloadTestPath, result, true, token).ConfigureAwait(false);

							if (string.IsNullOrEmpty(result.ErrorMessage))
							{
								string localFilePath = Path.Combine(tempDirectory.Directory, fileName);
								// Guards against the engine exiting with code 0 without the file
								// arriving in the temp directory.
								if (!File.Exists(localFilePath))
								{
									this.LogInformation($"The FASP download transfer succeeded but the test file '{localFilePath}' doesn't exist.");
									result.IsSupported = false;
									result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionFileNotFoundExceptionMessage, GetHostName());
								}
							}
							else
							{
								// A failed transfer is followed by port checks so the result can
								// point at a blocked port.
								TestPorts(result, token);
							}
						}
						else
						{
							TestPorts(result, token);
						}

						return result;
					}
				},
				token);
		}

		public Task<ISupportCheckResult> TestPortsAsync(CancellationToken token)
		{
			// Each call gets its own result, so no state is shared between concurrent port tests.
			SupportCheckResult result = new SupportCheckResult();

			return Task.Run<ISupportCheckResult>(
				() =>
				{
					this.TestPorts(result, token);
					return result;
				},
				token);
		}

		/// <summary>
		/// The caller owns tempDirectory; the engine log is expected inside it, and the remote file
		/// is never deleted on this path.
		/// </summary>
		public Task<ISupportCheckResult> TestFaspUploadAsync(TempDirectory tempDirectory, string sourcePath, string destinationPath, CancellationToken token)
		{
			return Task.Run<ISupportCheckResult>(
				async () =>
				{
					SupportCheckResult result = new SupportCheckResult();
					var faspTransfer = new TransferPath()
					{
						Direction = TransferDirection.Upload,
						SourcePath = sourcePath,
						TargetPath = destinationPath
					};
					await this.PerformZeroByteTransferAsync(tempDirectory, faspTransfer, result, false, token).ConfigureAwait(false);
					return result;
				},
				token);
		}

		/// <summary>
		/// Passes true so that, when DeleteUploadTestFiles is on, the remote source file is removed
		/// after a successful download.
		/// </summary>
		public Task<ISupportCheckResult> TestFaspDownloadAsync(TempDirectory tempDirectory, string sourcePath, string destinationPath, CancellationToken token)
		{
			return Task.Run<ISupportCheckResult>(
				async () =>
				{
					SupportCheckResult result = new SupportCheckResult();
					var faspTransfer = new TransferPath
					{
						Direction = TransferDirection.Download,
						SourcePath = sourcePath,
						TargetPath = destinationPath
					};
					await this.PerformZeroByteTransferAsync(tempDirectory, faspTransfer, result, true, token).ConfigureAwait(false);
					return result;
				},
				token);
		}

		private static string CreateTestUploadFile(TempDirectory tempDirectory, string fileName)
		{
			// Seeking to 8192 and writing one byte gives a file of 8193 bytes without writing the
			// bytes before it.
			const int sparseFileSize = 8192;

			string filePath = Path.Combine(tempDirectory.Directory, fileName);

			// CreateNew throws if the file already exists, which relies on tempDirectory being
			// freshly created.
			using (FileStream fs = new FileStream(filePath, FileMode.CreateNew))
			{
				fs.Seek(sparseFileSize, SeekOrigin.Begin);
				fs.WriteByte((byte)0xd);
				fs.Flush(true);
				return filePath;
			}
		}

		private static string GetTestUploadFileName()
		{
			// Machine and user names are upper-cased into the name, so runs from different
			// machines or accounts use different remote files.
			return string.Format("kCuraTestConnectionFile_{0}_{1}.bin", Environment.MachineName.ToUpperInvariant(), Environment.UserName.ToUpperInvariant());
		}

		/// <summary>
		/// Gives the remote file's full path. Upload: source C:\t\a.bin with target /Files becomes
		/// the target joined with a.bin by CombineUnix. Download: the source path is already
		/// remote.
		/// </summary>
		private string GetRemoteTestUploadFilePath(TransferPath path)
		{
			if (path.Direction == TransferDirection.Upload)
			{
				string fileName = this.fileSystemService.GetFileName(path.SourcePath);
				return PathHelper.CombineUnix(path.TargetPath, fileName);
			}

			return path.SourcePath;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This is done by design. The result includes the error message.")]
		private async Task PerformZeroByteTransferAsync(TempDirectory tempDirectory, TransferPath path, SupportCheckResult result, bool considerDeleteTestfile, CancellationToken token)
		{
			// A cancelled token returns without touching the result, so the caller sees whatever
			// state it already had.
			if (token.IsCancellationRequested)
			{
				return;
			}

			// Both lookups throw InvalidOperationException when the value is missing; nothing here
			// catches them, so they fault the returned task.
			Uri hostName = this.GetHostName();
			string accountUserName = this.GetAccountUserName();

			this.LogInformation(string.Format("Preparing to to perform FASP {0} connection test. Host: {1}, SSH Port: {2}, UDP Port: {3}", path.Direction, hostName, this.configuration.TcpPort, this.configuration.UdpPortStartRange));

			StringBuilder commandLine = new StringBuilder();
			commandLine.AppendFormat(" -P {0}", this.configuration.TcpPort);
			commandLine.AppendFormat(" -O {0}", this.configuration.UdpPortStartRange);
			commandLine.Append(" --policy=fair");
			commandLine.Append(" -Q");
			commandLine.Append(" -T");
			commandLine.Append(" -d");
			commandLine.Append(" -p");
			commandLine.Append(" -q");
			commandLine.Append(" -Z 1350");
			commandLine.Append(" -c aes256");
			commandLine.AppendFormat(" -l {0}", this.configuration.TargetDataRateMbps);
			// Points the engine's log output at the temp directory, where ExecProcess reads
			// aspera-scp-transfer.log afterwards.
			commandLine.AppendFormat(" -L \"{0}\"", tempDirectory.Directory);
			switch (path.Direction)
			{
				case TransferDirection.Upload:
					commandLine.Append(" --no-write");
					break;
				case TransferDirection.Download:
					commandLine.Append(" --no-read");
					break;
			}

			commandLine.AppendFormat(" --mode={0}", path.Direction == TransferDirection.Upload ? "send" : "recv");
			commandLine.AppendFormat(" --user={0}", accountUserName);
			commandLine.AppendFormat(" --host={0}", hostName);
			// Embedded quotes are backslash-escaped so a path like a"b stays one argument; a null
			// path formats as an empty quoted argument.
			commandLine.AppendFormat(" \"{0}\"", path.SourcePath?.Replace("\"", "\\\""));
			commandLine.AppendFormat(" \"{0}\"", path.TargetPath?.Replace("\"", "\\\""));

			AsperaRuntime runtime = new AsperaRuntime();
			// Installed once before the policy, so every retry runs the same engine file and bin
			// directory from runtime.Paths.
			runtime.Install(this.configuration);
			int faspExitCode = SuccessfulExitCode;

			try
			{
				// Any non-zero exit code or thrown exception triggers a retry. With two retries at
				// 2^attempt seconds, the waits are 2 s and then 4 s, for at most three runs.
				Policy<int> policy = Policy.HandleResult<int>(x => x != SuccessfulExitCode)
					.Or<Exception>()
					.WaitAndRetryAsync(2, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)), (exception, timespan, context) =>
					{
						// For a retry caused by an exit code, exception.Exception is null, and the
						// Exception overload of LogError accepts that.
						this.LogError($"Retry - {timespan} - Aspera diagnostic check failed.", exception.Exception);
					});

				// ExecProcess is synchronous and wrapped in a completed task. It returns -1 on its
				// own caught errors, which the policy treats like a failed exit code.
				faspExitCode = await policy.ExecuteAsync(cancellationToken => Task.FromResult(this.ExecProcess(path.Direction, commandLine, runtime.Paths, tempDirectory, result)), token).ConfigureAwait(false);
			}
			finally
			{
				// Verification and deletion run only after a zero exit code from ExecProcess,
				// which has already cleared ErrorMessage.
				if (faspExitCode == SuccessfulExitCode)
				{
					if (path.Direction == TransferDirection.Upload)
					{
						await this.TryVerifyUploadAsync(path, result, token).ConfigureAwait(false);
					}

					if (considerDeleteTestfile)
					{
						// Runs after upload verification when both apply, so an error left by
						// verification makes this step return early.
						await this.TryDeleteTestFile(path, result, token).ConfigureAwait(false);
					}
				}
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This is done by design. The result includes the error message.")]
		private void TestUdpPort(SupportCheckResult result, CancellationToken token)
		{
			if (token.IsCancellationRequested)
			{
				return;
			}

			// Reads the credential directly rather than through GetHostName, so a null host throws
			// inside the try and is reported as a UDP failure.
			Uri hostName = this.asperaCredential.Host;
			int udpPort = this.configuration.UdpPortStartRange;

			this.LogInformation(string.Format("Preparing to verify the Aspera UDP port ['{0}'] on the '{1}' Aspera server...", udpPort, hostName));

			UdpClient udpClient = new UdpClient();

			try
			{
				// Applies the same timeout used for the engine process, in milliseconds.
				udpClient.Client.ReceiveTimeout = this.MaxTimeoutSeconds * 1000;
				// The result is marked unsupported only when setup or this Connect call throws; no
				// datagram is sent here.
				udpClient.Connect(hostName.DnsSafeHost, udpPort);

				this.LogInformation(string.Format("Successfully verified the Aspera UDP port ['{0}'] on the '{1}' Aspera server.", udpPort, hostName));
			}
			catch (Exception)
			{
				result.IsSupported = false;
				result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionFailedUdpPortMessage, this.GetUdpPortRangeString());
			}
			finally
			{
				// Closed in finally so the socket is released on both success and failure.
				udpClient.Close();
			}
		}

		private void TestPorts(SupportCheckResult result, CancellationToken token)
		{
			// The UDP check runs only if the SSH check leaves the result supported and the token
			// is not cancelled.
			this.TestSshPort(result, token);

			if (!result.IsSupported || token.IsCancellationRequested)
			{
				return;
			}

			this.TestUdpPort(result, token);

			if (!result.IsSupported || token.IsCancellationRequested)
			{
				return;
			}

			// Reached only when IsSupported is still true after both checks.
			result.IsSupported = true;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This is an expectations for diagnostics.")]
		private int ExecProcess(TransferDirection direction, StringBuilder commandLine, AsperaRuntimePaths paths, TempDirectory tempDirectory, SupportCheckResult result)
		{
			using (Process process = new Process())
			{
				// A null or empty Data is skipped; redirected streams signal their end with a null
				// line.
				DataReceivedEventHandler outputDataReceived = (sender, args) =>
					{
						if (!string.IsNullOrEmpty(args.Data))
						{
							result.AddStandardOutput(args.Data);
						}
					};

				DataReceivedEventHandler errorDataReceived = (sender, args) =>
					{
						if (!string.IsNullOrEmpty(args.Data))
						{
							result.AddStandardError(args.Data);
						}
					};

				try
				{
					// A missing password throws InvalidOperationException, which the catch below
					// reports as a client environment error.
					string accountPassword = GetAccountPassword();

					ProcessStartInfo startInfo = new ProcessStartInfo();
					// The password and a per-run cookie with a new Guid travel in environment
					// variables rather than in the visible argument string.
					startInfo.EnvironmentVariables["ASPERA_SCP_PASS"] = accountPassword;
					startInfo.EnvironmentVariables["ASPERA_SCP_COOKIE"] = AsperaFaspService.EncodeCookieString(string.Format("{0}-connection-check", "transfer-api"), Guid.NewGuid());
					startInfo.FileName = paths.AsperaEngineFile;
					startInfo.Arguments = commandLine.ToString();
					startInfo.CreateNoWindow = true;
					startInfo.WindowStyle = ProcessWindowStyle.Hidden;
					startInfo.RedirectStandardError = true;
					startInfo.RedirectStandardOutput = true;
					// Redirected output and the Data events require UseShellExecute to be false.
					startInfo.UseShellExecute = false;
					startInfo.WorkingDirectory = paths.BinDirectory;

					process.StartInfo = startInfo;
					process.EnableRaisingEvents = true;
					process.OutputDataReceived += outputDataReceived;
					process.ErrorDataReceived += errorDataReceived;

					this.LogInformation(string.Format("Preparing to start FASP ASCP {0} test connection process...", direction));

					process.Start();
					// Asynchronous reads must start after Start so the handlers receive lines
					// while the wait below runs.
					process.BeginOutputReadLine();
					process.BeginErrorReadLine();

					int exitCode = 0;
					try
					{
						// Waits up to MaxTimeoutSeconds, then kills a process that is still
						// running so ExitCode can be read.
						process.WaitForExit(this.MaxTimeoutSeconds * 1000);

						if (!process.HasExited)
						{
							process.Kill();
						}

						exitCode = process.ExitCode;
					}
					catch (Exception ex)
					{
						this.LogError(string.Format("The FASP ASCP {0} test connection failed to start or terminate. Exit code: {1}", direction, exitCode), ex);
						// Rethrown as InvalidOperationException so the matching catch below turns
						// it into the environment error message.
						throw new InvalidOperationException(AsperaStrings.AsperaTestConnectionProcessExceptionMessage, ex);
					}

					if (exitCode == AsperaDiagnosticsService.SuccessfulExitCode)
					{
						this.LogInformation(string.Format("The FASP ASCP {0} test connection completed and is successful. Exit code: {1}", direction, exitCode));
					}
					else
					{
						// The (Exception)null cast picks the Exception overload; a bare null would
						// match both LogError overloads.
						this.LogError(string.Format("The FASP ASCP {0} test connection completed but failed. Exit code: {1}", direction, exitCode), (Exception)null);
					}

					string logFilePath = Path.Combine(tempDirectory.Directory, AsperaDiagnosticsService.AsperaLogFileName);
					// A missing log file counts as an environment error even when the exit code
					// was 0, and the catch then returns -1.
					if (!File.Exists(logFilePath))
					{
						throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, AsperaStrings.AsperaTestConnectionLogFileNotFoundExceptionMessage, logFilePath));
					}

					this.LogInformation(string.Format("Preparing to retrieve the Aspera diagnostic logs from the '{0}' file...", logFilePath));

					string[] allLogFileLines = File.ReadAllLines(logFilePath);

					this.LogInformation(string.Format("Successfully retrieved {0} lines(s) of text from the Aspera diagnostic logs.", allLogFileLines.Length));

					string[] linesToInclude = File.ReadAllLines(logFilePath);
					// Every engine log line is copied into the result, so callers get the full log
					// next to the captured stdout and stderr.
					for (int i = 0; i < linesToInclude.Length; i++)
					{
						string line = linesToInclude[i];
						result.AddLogFileLine(line);
					}

					if (exitCode == AsperaDiagnosticsService.SuccessfulExitCode)
					{
						// Clearing the message here is what later steps test to decide whether to
						// go on.
						result.ErrorMessage = string.Empty;
						result.IsSupported = true;
					}
					else
					{
						result.ErrorMessage = string.Format(
							CultureInfo.CurrentCulture,
							AsperaStrings.AsperaTestConnectionFaspFailedMessage,
							this.GetHostName(),
							this.configuration.TcpPort,
							this.GetUdpPortRangeString());
						result.IsSupported = false;
					}

					return exitCode;
				}
				catch (InvalidOperationException ex)
				{
					this.LogError(string.Format("Failed to perform the Aspera {0} test connection due to a client environment error.", direction), ex);

					result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionEnvironmentExceptionMessage, this.GetHostName());
					result.IsSupported = false;
					// -1 is non-zero, so the retry policy treats it as a failed attempt.
					return -1;
				}
				catch (Exception ex)
				{
					this.LogError(string.Format("Failed to perform the Aspera {0} test connection.", direction), ex);

					// Only the exception type goes into the user message; the full exception goes
					// to the log.
					result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionExceptionMessage, ex.GetType());
					result.IsSupported = false;
					return -1;
				}
				finally
				{
					// Handlers are detached before the process is disposed, on every path out of
					// the try.
					process.OutputDataReceived -= outputDataReceived;
					process.ErrorDataReceived -= errorDataReceived;
				}
			}
		}

		private string GetUdpPortRangeString()
		{
			// Invariant culture keeps the numbers free of group separators; a start of 5000 and an
			// end of 5010 give "5000-5010".
			return string.Format(CultureInfo.InvariantCulture, "{0}-{1}", this.configuration.UdpPortStartRange, this.configuration.UdpPortEndRange);
		}

		private void LogError(string message, Exception exception = null)
		{
			this.transferLog.LogError(exception, "Aspera Test Connection - {Message}", message);
		}

		private void LogError(string message, AsperaErrorDto error)
		{
			// Logs the Node API error's code, reason and user message as structured fields instead
			// of an exception.
			this.transferLog.LogError("Aspera Test Connection - {Message} - Aspera error: Code={Code}, Reason={Reason}, UserMessage={UserMessage}", message, error.Code, error.Reason, error.UserMessage);
		}

		private void LogInformation(string message)
		{
			this.transferLog.LogInformation("Aspera Test Connection - {Message}", message);
		}

		private string GetAccountUserName()
		{
			// Unprotected on each call; an empty result throws instead of running the engine
			// without a user.
			string accountUserName = this.asperaCredential.AccountUserName.UnprotectData();

			if (!string.IsNullOrEmpty(accountUserName))
			{
				return accountUserName;
			}

			throw new InvalidOperationException(AsperaStrings.AsperaTestConnectionUserNameExceptionMessage);
		}

		private string GetAccountPassword()
		{
			string accountPassword = this.asperaCredential.AccountPassword.UnprotectData();

			if (!string.IsNullOrEmpty(accountPassword))
			{
				return accountPassword;
			}

			throw new InvalidOperationException(AsperaStrings.AsperaTestConnectionPasswordExceptionMessage);
		}

		/// <summary>
		/// Returns the credential host as a Uri and throws when it is null, so callers never format
		/// a null host.
		/// </summary>
		private Uri GetHostName()
		{
			var hostName = this.asperaCredential.Host;

			if (hostName != null)
			{
				return hostName;
			}

			throw new InvalidOperationException(AsperaStrings.AsperaTestConnectionHostExceptionMessage);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This is OK for a try-based method.")]
		private async Task TryVerifyUploadAsync(TransferPath testFilePath, SupportCheckResult result, CancellationToken token)
		{
			// Skipped entirely unless UploadValidation is set in the diagnostics configuration.
			if (!this.diagnosticContext.Configuration.UploadValidation)
			{
				return;
			}

			try
			{
				string unixTargetPath = this.GetRemoteTestUploadFilePath(testFilePath);

				RelativityFileShareBase fileShare = await this.GetFileShare(result, token).ConfigureAwait(false);
				// ExecProcess cleared the message on success, so a non-empty message here comes
				// from the file share lookup.
				if (!string.IsNullOrEmpty(result.ErrorMessage))
				{
					return;
				}

				AsperaNodeService service = this.CreateAsperaNodeService(fileShare, result);
				if (!string.IsNullOrEmpty(result.ErrorMessage))
				{
					return;
				}

				string fileName = this.fileSystemService.GetFileName(testFilePath.SourcePath);
				// Asks the Node API for the file by directory and name, and treats an item count
				// above zero as found.
				BrowseDirectoryResponseDto response = await service.GetFileExistsAsync(testFilePath.TargetPath, fileName, token).ConfigureAwait(false);
				if (response.Error != null)
				{
					this.LogError(string.Format("The Node API file exists check operation failed. Path={0}, DocRoot={1}", unixTargetPath, fileShare.DocRoot), response.Error);

					string defaultErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionNodeExistsErrorExceptionMessage, unixTargetPath, fileShare.Name);
					result.IsSupported = false;
					// The Node error's own text is used when AsperaErrorHelper supplies one, and
					// the default message otherwise.
					result.ErrorMessage = AsperaErrorHelper.GetDisplayErrorMessage(response.Error, defaultErrorMessage);
					return;
				}

				if (response.ItemCount > 0)
				{
					this.LogInformation("The Node API file exists check operation is successful.");
				}
				else
				{
					this.LogError(string.Format("The Node API file exists check operation failed without an error. Path={0}, DocRoot={1}", unixTargetPath, fileShare.DocRoot), (Exception)null);

					result.IsSupported = false;
					result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionNodeFileNotFoundExceptionMessage, unixTargetPath, fileShare.Name);
				}

				// Optional second check through the file system service; it can still fail the
				// result after the Node API check passed.
				if (this.diagnosticContext.Configuration.DirectFileExistCheck)
				{
					string localFilePath = this.fileSystemService.Combine(testFilePath.TargetPath, fileName);
					if (this.fileSystemService.FileExists(localFilePath))
					{
						this.LogInformation("The file system service API exists check operation is successful.");
					}
					else
					{
						this.LogError(string.Format("The file system service API exists check operation failed without an error. Path={0}, DocRoot={1}", unixTargetPath, fileShare.DocRoot), (Exception)null);

						result.IsSupported = false;
						result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionNodeFileNotFoundExceptionMessage, unixTargetPath, fileShare.Name);
					}
				}
			}
			catch (Exception ex)
			{
				this.LogError("The Node API file exists check operation experienced an unexpected error.", ex);

				result.IsSupported = false;
				// Any unexpected error, including one from the lookups above, fails the result
				// with the host and exception message.
				result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionFileExistsNodeFailedExceptionMessage, this.asperaCredential.Host, ex.Message);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This is OK for a try-based method.")]
		private async Task TryDeleteTestFile(TransferPath testFilePath, SupportCheckResult result, CancellationToken token)
		{
			// Skipped unless DeleteUploadTestFiles is set in the diagnostics configuration.
			if (!this.diagnosticContext.Configuration.DeleteUploadTestFiles)
			{
				return;
			}

			try
			{
				RelativityFileShareBase fileShare = await this.GetFileShare(result, token).ConfigureAwait(false);
				if (!string.IsNullOrEmpty(result.ErrorMessage))
				{
					return;
				}

				AsperaNodeService service = this.CreateAsperaNodeService(fileShare, result);
				if (!string.IsNullOrEmpty(result.ErrorMessage))
				{
					return;
				}

				// For a download this is the remote source path, and for an upload it is the
				// target directory joined with the file name.
				string unixTargetPath = this.GetRemoteTestUploadFilePath(testFilePath);

				DeletePathResponseDto response = await service.DeleteFileAsync(unixTargetPath, token).ConfigureAwait(false);
				if (response.Error != null)
				{
					this.LogError(string.Format("The Node API delete test file operation failed. Path={0}, DocRoot={1}", unixTargetPath, fileShare.DocRoot), response.Error);

					string defaultErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionNodeDeleteFileErrorExceptionMessage, unixTargetPath, fileShare.Name);
					result.IsSupported = false;
					result.ErrorMessage = AsperaErrorHelper.GetDisplayErrorMessage(response.Error, defaultErrorMessage);
					return;
				}

				// Check if we did not have a failure - response successful but no path returned (not found).
				if (response.Paths.Count < 1)
				{
					// A delete that returns no error but lists no paths is still counted as a
					// failure.
					this.LogError(string.Format("The Node API delete test file operation didn't return the expected response. Path={0}, DocRoot={1}", unixTargetPath, fileShare.DocRoot), (Exception)null);

					result.IsSupported = false;
					result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionNodeDeleteFileErrorExceptionMessage, unixTargetPath, fileShare.Name);
					return;
				}

				this.LogInformation("The Node API delete test file operation is successful.");
			}
			catch (Exception ex)
			{
				this.LogError("The Node API delete test file operation experienced an unexpected error.", ex);

				result.IsSupported = false;
				result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionDeleteFileNodeFailedExceptionMessage, this.asperaCredential.Host, ex.Message);
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "DocRoot", Justification = "This is an accepted term.")]
		private AsperaNodeService CreateAsperaNodeService(RelativityFileShareBase fileShare, SupportCheckResult result)
		{
			// Validate the Aspera Node credential.
			if (fileShare.NodeCredential == null)
			{
				// Returns null after setting an error message, so callers must check ErrorMessage
				// before using the service.
				this.LogError(string.Format("Failed to retrieve the Aspera Node credential associated with the '{0}' file share. Aspera DocRoot={1}", fileShare.Name, fileShare.DocRoot), (Exception)null);

				result.IsSupported = false;
				result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionNodeCredentialNotFoundExceptionMessage, fileShare.Name);
				return null;
			}

			// Uses the file share's Node credential, together with the configured HTTP retry count
			// and timeout.
			return new AsperaNodeService(fileShare.NodeCredential.HttpConnectionInfo, this.transferLog, this.configuration.MaxHttpRetryAttempts, this.configuration.HttpTimeoutSeconds);
		}

		private async Task<RelativityFileShareBase> GetFileShare(SupportCheckResult result, CancellationToken token)
		{
			FileStorageSearch search = new FileStorageSearch(this.relativityConnectionInfo, this.transferLog, this.configuration.MaxHttpRetryAttempts, this.configuration.HttpTimeoutSeconds);
			FileStorageSearchContext context = FileStorageSearchContext.Empty;
			// The workspace is set only for a positive id; otherwise the search runs with the
			// empty context.
			if (this.relativityConnectionInfo.WorkspaceId > 0)
			{
				context.WorkspaceId = this.relativityConnectionInfo.WorkspaceId;
			}

			// A configured file share skips the search, and no credential matching is done for it.
			if (this.configuration.TargetFileShare != null)
			{
				return this.configuration.TargetFileShare;
			}

			FileStorageSearchResults searchResult = await search.SearchAsync(context, token).ConfigureAwait(false);
			// A regular file share matching the credential is preferred, and the bulk load share
			// is used only when none matches.
			RelativityFileShareBase fileShare = searchResult.GetRelativityFileShare(this.asperaCredential);

			if (fileShare == null)
			{
				fileShare = searchResult.GetRelativityBulkLoadFileShare(this.asperaCredential);
			}

			if (fileShare != null)
			{
				return fileShare;
			}

			if ((searchResult.InvalidFileShares.Count > 0) || (searchResult.InvalidBulkLoadFileShare.Count > 0))
			{
				// Joins the names of all invalid regular and bulk load shares with commas, e.g.
				// "A,B", for both the log and the user message.
				string invalidFileShareNames = string.Join(",", searchResult.InvalidFileShares.Select(x => x.Name).Concat(searchResult.InvalidBulkLoadFileShare.Select(x => x.Name)));
				this.LogError(string.Format("Failed to retrieve the file share associated with the '{0}' and '{1}' credential account. Invalid file shares: {2}", this.asperaCredential.Host, this.asperaCredential.AccountUserName.UnprotectData(), invalidFileShareNames), (Exception)null);

				result.IsSupported = false;
				result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionFileShareNotFoundAndInvalidFileSharesExceptionMessage, this.asperaCredential.Host, invalidFileShareNames);
				return null;
			}

			this.LogError(string.Format("Failed to retrieve the file share associated with the '{0}' and '{1}' credential account.", this.asperaCredential.Host, this.asperaCredential.AccountUserName.UnprotectData()), (Exception)null);

			result.IsSupported = false;
			result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionFileShareNotFoundExceptionMessage, this.asperaCredential.Host);
			// Null is returned only after ErrorMessage has been set, which is the signal callers
			// test.
			return null;
		}
	}
}
