/*
 * Runs the Aspera connection check on top of the base connection-service flow. Before the tests it
 * auto-configures settings from the workspace, copies them back into the base configuration,
 * builds a diagnostics service and records account, host and port details in the health check. The
 * upload, download and port tests each run through that diagnostics service. On failure, each test
 * records a message and a capped excerpt of the Aspera log, then throws TransferException. The
 * diagnosticsService field is assigned only in RunPreTestsAsync, so every test override needs that
 * step to have run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer.Aspera
{
	#region Using Directives

	#endregion

	public class AsperaConnectionService : ConnectionServiceBase
	{
		#region Private fields

		private readonly AsperaClientConfiguration clientConfiguration;

		/// <summary>
		/// Stays null until RunPreTestsAsync assigns it; TestUploadAsync, TestDownloadAsync and
		/// RunPostTestsAsync all dereference it.
		/// </summary>
		private AsperaDiagnosticsService diagnosticsService;

		#endregion

		#region Constructors

		public AsperaConnectionService(
			RelativityConnectionInfo connectionInfo,
			ClientConfiguration configuration,
			IFileSystemService fileSystemService,
			ITransferLog log,
			DiagnosticsContext context) : base(connectionInfo, configuration, fileSystemService, log, context)
		{
			// An AsperaClientConfiguration passed in is used as is; any other configuration is
			// wrapped in a new AsperaClientConfiguration built from it.
			this.clientConfiguration = configuration as AsperaClientConfiguration ?? new AsperaClientConfiguration(configuration);
		}

		#endregion

		#region Public properties

		public override Guid ClientId => new Guid("812A70A5-7311-46CC-BE53-07BB8C5F9A7D");

		public override string ClientDisplayName => "Aspera";

		#endregion

		#region Overrides

		protected override async Task RunPreTestsAsync(CancellationToken token)
		{
			await base.RunPreTestsAsync(token).ConfigureAwait(false);
			// Auto-configuration runs before the diagnostics service is created, so that service
			// is built from the updated settings.
			await this.AutoConfigureAsync(token).ConfigureAwait(false);
			this.diagnosticsService = new AsperaDiagnosticsService(this.ConnectionInfo, this.clientConfiguration, this.Context, this.FileSystemService, this.Log);

			AsperaCredential credential = new AsperaCredential(this.clientConfiguration.Credential);
			// The account user name is passed through UnprotectData before it is recorded, because
			// the credential holds it in protected form.
			this.AddClientInfoToHealthCheck(new Dictionary<string, object>
			{
				{
					"aspera-account-username", SecurityExtensions.UnprotectData(credential.AccountUserName)
				},
				{
					"client-id", this.clientConfiguration.ClientId
				},
				{
					"aspera-host", credential.Host
				},
				{
					"aspera-tcp-port", this.clientConfiguration.TcpPort
				},
				{
					"aspera-udp-port-start-range", this.clientConfiguration.UdpPortStartRange
				},
				{
					"aspera-udp-port-end-range", this.clientConfiguration.UdpPortEndRange
				},
			});
		}

		protected override async Task TestUploadAsync(CancellationToken token)
		{
			// The file TempFile is sent to TestConnectionDestinationPath, and a non-empty
			// ErrorMessage on the result marks the test as failed.
			ISupportCheckResult checkResult = await this.diagnosticsService.TestFaspUploadAsync(this.GetTempDirectory(), this.TempFile, this.clientConfiguration.TestConnectionDestinationPath, token).ConfigureAwait(false);
			if (!string.IsNullOrEmpty(checkResult.ErrorMessage))
			{
				string message = string.Format(CultureInfo.InvariantCulture, CoreStrings.ConnectionCheckUploadFailedMessage, this.ClientDisplayName);
				this.AddClientInfoToHealthCheck("upload-test-result", message);
				this.AddAsperaLogToHealthCheck(checkResult);

				throw new TransferException(checkResult.ErrorMessage);
			}

			string successMessage = string.Format(CultureInfo.InvariantCulture, CoreStrings.ConnectionCheckUploadSuccessMessage, this.ClientDisplayName);
			this.AddClientInfoToHealthCheck("upload-test-result", successMessage);
		}

		protected override async Task TestDownloadAsync(CancellationToken token)
		{
			string sourceFileName = this.FileSystemService.GetFileName(this.TempFile);
			// The remote source is the file name of TempFile under TestConnectionDestinationPath,
			// joined with Unix separators; it is downloaded into the local temp directory.
			string sourceFilePath = PathHelper.CombineUnix(this.clientConfiguration.TestConnectionDestinationPath, sourceFileName);
			ISupportCheckResult checkResult = await this.diagnosticsService.TestFaspDownloadAsync(this.GetTempDirectory(), sourceFilePath, this.GetTempDirectory().Directory, token).ConfigureAwait(false);
			var testConnectionTempFileName = this.FileSystemService.Combine(this.GetTempDirectory().Directory, sourceFileName);
			if (!string.IsNullOrEmpty(checkResult.ErrorMessage))
			{
				string message = string.Format(CultureInfo.InvariantCulture, CoreStrings.ConnectionCheckDownloadFailedMessage, this.ClientDisplayName);
				this.AddClientInfoToHealthCheck("download-test-result", message);
				this.AddAsperaLogToHealthCheck(checkResult);
				throw new TransferException(checkResult.ErrorMessage);
			}

			// A run that reports no error still fails if the file did not arrive locally, and that
			// message names the Aspera host.
			if (!this.FileSystemService.FileExists(testConnectionTempFileName))
			{
				AsperaCredential credential = new AsperaCredential(this.clientConfiguration.Credential);
				string message = string.Format(CultureInfo.CurrentCulture, Resources.AsperaStrings.AsperaTestConnectionFileNotFoundExceptionMessage, credential.Host);
				this.AddClientInfoToHealthCheck("download-test-result", message);
				this.AddAsperaLogToHealthCheck(checkResult);
				throw new TransferException(message);
			}

			string successMessage = string.Format(CultureInfo.InvariantCulture, CoreStrings.ConnectionCheckDownloadSuccessMessage, this.ClientDisplayName);
			this.AddClientInfoToHealthCheck("download-test-result", successMessage);
		}

		protected override async Task RunPostTestsAsync(CancellationToken token)
		{
			await base.RunPostTestsAsync(token).ConfigureAwait(false);
			this.WriteStatusMessage(Resources.AsperaStrings.AsperaConnectionTestPortsMessage);
			// The port test runs after the base post-tests; only a failure adds a port-test-result
			// entry, and success records nothing here.
			ISupportCheckResult checkResult = await this.diagnosticsService.TestPortsAsync(token).ConfigureAwait(false);
			if (!string.IsNullOrEmpty(checkResult.ErrorMessage))
			{
				this.AddClientInfoToHealthCheck("port-test-result", Resources.AsperaStrings.AsperaConnectionTestPortsFailedMessage);
				this.AddAsperaLogToHealthCheck(checkResult);
				throw new TransferException(checkResult.ErrorMessage);
			}
		}
		#endregion

		#region Methods

		private async Task AutoConfigureAsync(CancellationToken token)
		{
			AsperaAutoConfigService autoConfig = new AsperaAutoConfigService(new WorkspaceService(this.ConnectionInfo, this.Log, this.Configuration.MaxHttpRetryAttempts, this.Configuration.HttpTimeoutSeconds));
			await autoConfig.ApplyAsync(this.clientConfiguration, token).ConfigureAwait(false);
			// With overwrite set, the auto-configured values replace those in the base
			// Configuration, so later base-class steps use them too.
			this.Configuration.Copy(this.clientConfiguration, overwrite: true);
		}

		private void AddAsperaLogToHealthCheck(ISupportCheckResult supportCheckResult)
		{
			// Only the first HealthCheckLogMaxLine lines are kept; for example, a limit of 50 with
			// 200 log lines records 50, and a shorter log is recorded in full.
			List<string> logLines = supportCheckResult
				.LogFileLines.Take(this.clientConfiguration.HealthCheckLogMaxLine).ToList();

			this.AddClientInfoToHealthCheck("aspera-log", logLines);
		}

		#endregion
	}
}
