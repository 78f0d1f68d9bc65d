/*
 * Plugs the HTTP transport into the transfer framework as an exported ITransferClient. The
 * importing constructor builds a WorkspaceService from the configuration's HTTP retry count and
 * timeout, then forwards to the second constructor, which passes the base class the client id,
 * names and an HTTP path validation factory. Creating a job chains the SOAP file service, the
 * per-path command and the engine job over one configuration object. The support check reports
 * supported without any test, while the connection check runs through a disposable
 * HttpConnectionService.
 */
namespace Relativity.Transfer.Http
{
	using System;
	using System.ComponentModel.Composition;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Represents the HTTP transfer client.
	/// </summary>
	[TransferClientMetadataAttribute(
		Attributes = TransferClientAttributes.UploadSupported | TransferClientAttributes.DownloadSupported,
		Client = WellKnownTransferClient.Http,
		Company = "kCura Corporation",
		Copyright = "Copyright © kCura Corp 2017",
		Description = Description,
		Id = "18F9E382-288C-4B6D-8AE8-FBA4D88CD841",
		DisplayName = "Web",
		Name = "Http",
		Version = "1.0")]
	[Export(typeof(ITransferClient))]
	internal sealed class HttpTransferClient : TransferClientBase
	{
		/// <summary>
		/// The long description of the client.
		/// </summary>
		internal const string Description = "The document repository is accessed through the Relativity web service API over standard HTTP.  This is the slowest of all methods, but is always available.";

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpTransferClient"/> class.
		/// </summary>
		/// <param name="connectionInfo">
		/// The connection info.
		/// </param>
		/// <param name="log">
		/// The log.
		/// </param>
		/// <param name="configuration">
		/// The configuration.
		/// </param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "This is a MEF only requirement.")]
		[ImportingConstructor]
		public HttpTransferClient(
			[Import("RelativityConnectionInfo")] RelativityConnectionInfo connectionInfo,
			[Import("Logger")] ITransferLog log,
			[Import("ClientConfiguration")] ClientConfiguration configuration)
			: this(
				connectionInfo,
				new WorkspaceService(connectionInfo, log, configuration.MaxHttpRetryAttempts, configuration.HttpTimeoutSeconds),
				log,
				configuration)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpTransferClient" /> class.
		/// </summary>
		/// <param name="connectionInfo">The connection information.</param>
		/// <param name="workspaceService">The workspace service.</param>
		/// <param name="log">The log.</param>
		/// <param name="configuration">The configuration.</param>
		public HttpTransferClient(RelativityConnectionInfo connectionInfo, IWorkspaceService workspaceService, ITransferLog log, ClientConfiguration configuration)
			: base(connectionInfo, configuration, workspaceService, log, new Guid("18F9E382-288C-4B6D-8AE8-FBA4D88CD841"), WellKnownTransferClient.Http, "Http", "Web", new HttpPathValidationFactory(log))
		{
		}

		/// <inheritdoc />
		protected override async Task<ITransferJob> OnCreateJobAsync(ITransferRequest request, CancellationToken token)
		{
			// A plain ClientConfiguration is wrapped through the copy constructor, which skips
			// Initialize, so the http-create-directories key may be absent; CreateDirectories then
			// falls back to DefaultCreateDirectories (true) through the getter's default.
			var httpTransferConfig = this.Configuration as HttpClientConfiguration ?? new HttpClientConfiguration(this.Configuration);
			ITransferJobService jobService = this.CreateTransferJobService(request, httpTransferConfig, token);

			// The service, the command and the job all share this one configuration instance, so
			// chunk size and directory creation are read from the same settings everywhere.
			var httpTransferService = new SoapFileTransferService(
				this.ConnectionInfo,
				Workspace,
				httpTransferConfig,
				this.FileSystemService,
				this.Log);

			// The command does the per-path upload or download through the SOAP service and
			// reports its results to the job service created above.
			var pathCommand = new HttpTransferCommand(
				this.Log,
				request,
				jobService,
				this.FileSystemService,
				httpTransferConfig,
				httpTransferService);

			var job = new TransferEngineJob(this.Log, request, jobService, httpTransferConfig, this.ServiceFactory, pathCommand);
			// The job is started before being returned, so callers get a running job; if
			// StartAsync throws, no job reaches the caller.
			await job.StartAsync(token).ConfigureAwait(false);
			return job;
		}

		/// <inheritdoc />
		protected override Task<ISupportCheckResult> OnSupportCheckAsync(CancellationToken token)
		{
			// Support is reported without checking anything, for every environment.
			return Task.FromResult<ISupportCheckResult>(new SupportCheckResult { IsSupported = true });
		}

		/// <inheritdoc />
		protected override async Task<IConnectionCheckResult> OnExecConnectionCheckAsync(DiagnosticsContext context, CancellationToken token)
		{
			using (var service = new HttpConnectionService(this.ConnectionInfo, Workspace, this.Configuration, this.FileSystemService, this.Log, context))
			{
				// The using block disposes the connection service once the awaited check completes
				// or throws.
				return await service.ExecConnectionCheckAsync(token).ConfigureAwait(false);
			}
		}
	}
}
