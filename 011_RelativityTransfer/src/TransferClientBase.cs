/*
 * Implements ITransferClient as a template. The public methods check their arguments, load the
 * connection's workspace once, then hand off to the abstract On… hooks that derived clients
 * implement. The constructor resolves the file system service and builds a ServiceFactory that
 * uses the configuration's retry count and timeout. SupportCheckAsync skips the workspace load, so
 * Workspace can still be null inside OnSupportCheckAsync.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// The base of the transfer clients. It loads the workspace of the connection before a job or a connection check,
	/// and gives the client its services.
	/// </summary>
	public abstract class TransferClientBase : ITransferClient
	{
		private readonly IWorkspaceService workspaceService;
		private readonly IPathValidationFactory pathValidationFactory;

		protected TransferClientBase(
			RelativityConnectionInfo connectionInfo,
			ClientConfiguration configuration,
			IWorkspaceService workspaceService,
			ITransferLog log,
			Guid id,
			WellKnownTransferClient client,
			string name,
			string displayName,
			IPathValidationFactory pathValidationFactory)
		{
			this.ConnectionInfo = connectionInfo ?? throw new ArgumentNullException(nameof(connectionInfo));
			this.Configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
			this.workspaceService = workspaceService ?? throw new ArgumentNullException(nameof(workspaceService));
			this.Log = log ?? throw new ArgumentNullException(nameof(log));
			this.pathValidationFactory = pathValidationFactory ?? throw new ArgumentNullException(nameof(pathValidationFactory));
			this.Id = id;
			this.Client = client;
			this.Name = name;
			this.DisplayName = displayName;
			// The file system service is resolved once, at construction, and is reused by every
			// local path enumerator this client creates.
			this.FileSystemService = ServiceObjectLocator.GetService<IFileSystemService>();
			// Services from this factory use the configuration's retry count and timeout rather
			// than the default 5 retries and 300 seconds.
			this.ServiceFactory = new ServiceFactory(
				connectionInfo,
				log,
				configuration.MaxHttpRetryAttempts,
				configuration.HttpTimeoutSeconds,
				pathValidationFactory);
		}

		public WellKnownTransferClient Client { get; }

		public ClientConfiguration Configuration { get; }

		public string DisplayName { get; }

		public Guid Id { get; }

		public string Name { get; }

		protected RelativityConnectionInfo ConnectionInfo { get; }

		protected IFileSystemService FileSystemService { get; }

		protected ITransferLog Log { get; }

		protected IRelativityServiceFactory ServiceFactory { get; }

		/// <summary>
		/// Gets the workspace of the connection, once a job or a connection check has loaded it.
		/// </summary>
		protected Workspace Workspace { get; private set; }

		/// <summary>
		/// Without a token, the workspace load and job creation cannot be cancelled.
		/// </summary>
		public Task<ITransferJob> CreateJobAsync(ITransferRequest request) => this.CreateJobAsync(request, CancellationToken.None);

		public async Task<ITransferJob> CreateJobAsync(ITransferRequest request, CancellationToken token)
		{
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			// Loading first means OnCreateJobAsync can rely on Workspace being set.
			await this.LoadWorkspaceAsync(token).ConfigureAwait(false);
			return await this.OnCreateJobAsync(request, token).ConfigureAwait(false);
		}

		/// <summary>
		/// Creates the enumerator that searches local paths; a client that searches its remote storage overrides this.
		/// </summary>
		public virtual IPathEnumerator CreatePathEnumerator(bool local)
		{
			if (!local)
			{
				// A derived client that does not override this method supports only local
				// enumeration.
				throw new NotSupportedException();
			}

			// Each call creates a new enumerator with a new validation provider.
			return new LocalPathEnumerator(this.Log, this.pathValidationFactory.CreatePathValidationProvider(), this.FileSystemService);
		}

		public async Task<IConnectionCheckResult> ExecConnectionCheckAsync(DiagnosticsContext context, CancellationToken token)
		{
			if (context == null)
			{
				throw new ArgumentNullException(nameof(context));
			}

			await this.LoadWorkspaceAsync(token).ConfigureAwait(false);
			return await this.OnExecConnectionCheckAsync(context, token).ConfigureAwait(false);
		}

		public Task<ISupportCheckResult> SupportCheckAsync(CancellationToken token) => this.OnSupportCheckAsync(token);

		public void Dispose()
		{
			this.Dispose(true);
			// Lets a derived finalizer skip work once Dispose has run.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Each call creates a new job service. The configuration passed in is used, which need not
		/// be this.Configuration.
		/// </summary>
		protected ITransferJobService CreateTransferJobService(ITransferRequest request, ClientConfiguration configuration, CancellationToken token) =>
			new TransferJobService(request, configuration, this.Log, token);

		/// <summary>
		/// Derived clients override this to release their own resources; the base class holds none.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}

		protected abstract Task<ITransferJob> OnCreateJobAsync(ITransferRequest request, CancellationToken token);

		protected abstract Task<IConnectionCheckResult> OnExecConnectionCheckAsync(DiagnosticsContext context, CancellationToken token);

		protected abstract Task<ISupportCheckResult> OnSupportCheckAsync(CancellationToken token);

		private async Task LoadWorkspaceAsync(CancellationToken token)
		{
			// Only the first successful load fetches the workspace, and later jobs and checks
			// reuse it. If GetWorkspaceAsync throws, Workspace stays null and the next call tries
			// again.
			if (this.Workspace == null)
			{
				this.Workspace = await this.workspaceService.GetWorkspaceAsync(token).ConfigureAwait(false);
			}
		}
	}
}
