/*
 * Creates the services that work against one platform instance. Each Create call returns a new
 * instance built from the connection, the log and the current retry count and timeout, and nothing
 * is cached. Path validation comes from the injected factory. The throttler and the rate validator
 * each get settings backed by their own InstanceSettingService.
 */
namespace Relativity.Transfer
{
	using System;

	using Relativity.Transfer.Validator;

	/// <summary>
	/// Creates the services that talk to one platform instance, all with the same log, retry count and timeout.
	/// </summary>
	internal class ServiceFactory : IServiceFactory
	{
		/// <summary>
		/// These match the RestServiceBase defaults: 5 retries after the first try and 300 seconds
		/// per attempt.
		/// </summary>
		private const int DefaultMaxRetryAttempts = 5;
		private const double DefaultTimeoutSeconds = 300.0;

		private readonly ITransferLog log;
		private readonly IPathValidationFactory pathValidationFactory;

		public ServiceFactory(RelativityConnectionInfo connectionInfo, ITransferLog log)
			: this(connectionInfo, log, DefaultMaxRetryAttempts, DefaultTimeoutSeconds)
		{
		}

		/// <summary>
		/// The short constructors fall back to DefaultPathValidationFactory.
		/// </summary>
		public ServiceFactory(RelativityConnectionInfo connectionInfo, ITransferLog log, int maxRetryAttempts, double timeoutSeconds)
			: this(connectionInfo, log, maxRetryAttempts, timeoutSeconds, new DefaultPathValidationFactory())
		{
		}

		public ServiceFactory(
			RelativityConnectionInfo connectionInfo,
			ITransferLog log,
			int maxRetryAttempts,
			double timeoutSeconds,
			IPathValidationFactory pathValidationFactory)
		{
			this.ConnectionInfo = connectionInfo ?? throw new ArgumentNullException(nameof(connectionInfo));
			this.log = log ?? throw new ArgumentNullException(nameof(log));
			this.pathValidationFactory = pathValidationFactory ?? throw new ArgumentNullException(nameof(pathValidationFactory));
			this.MaxRetryAttempts = maxRetryAttempts;
			this.TimeoutSeconds = timeoutSeconds;
		}

		public RelativityConnectionInfo ConnectionInfo { get; }

		/// <summary>
		/// Both values are read at each Create call, so changing them affects only services created
		/// afterward.
		/// </summary>
		public int MaxRetryAttempts { get; set; }

		public double TimeoutSeconds { get; set; }

		/// <summary>
		/// A new provider is created on each read of this property.
		/// </summary>
		public IPathValidationProvider PathValidationProvider => this.pathValidationFactory.CreatePathValidationProvider();

		public IApmMetricsService CreateApmMetricsService() =>
			new ApmMetricsService(this.ConnectionInfo, this.log, this.MaxRetryAttempts, this.TimeoutSeconds);

		/// <summary>
		/// The node service talks to the Aspera node given here, not to ConnectionInfo, but it
		/// keeps this factory's retry count and timeout.
		/// </summary>
		public IAsperaNodeService CreateAsperaNodeService(HttpConnectionInfo nodeConnectionInfo) =>
			new AsperaNodeService(nodeConnectionInfo, this.log, this.MaxRetryAttempts, this.TimeoutSeconds);

		public ICredentialService CreateCredentialService() =>
			new CredentialService(this.ConnectionInfo, this.log, this.MaxRetryAttempts, this.TimeoutSeconds);

		public IInstanceDetailsService CreateInstanceDetailsService() =>
			new InstanceDetailsService(this.ConnectionInfo, this.log, this.MaxRetryAttempts, this.TimeoutSeconds);

		/// <summary>
		/// The caller supplies both the client configuration and the user manager service the
		/// manager service depends on.
		/// </summary>
		public IRelativityManagerService CreateRelativityManagerService(IUserManagerService service, ClientConfiguration configuration) =>
			new RelativityManagerService(this.ConnectionInfo, configuration, service, this.log, this.MaxRetryAttempts, this.TimeoutSeconds);

		public IResourcePoolService CreateResourcePoolService() =>
			new ResourcePoolService(this.ConnectionInfo, this.log, this.MaxRetryAttempts, this.TimeoutSeconds);

		public IResourceServerService CreateResourceServerService() =>
			new ResourceServerService(this.ConnectionInfo, this.log, this.MaxRetryAttempts, this.TimeoutSeconds);

		public ITargetRateThrottler CreateTargetRateThrottler() => new TargetRateThrottler(this.CreateGlobalInstanceSettings(), this.log);

		public ITargetRateValidator CreateTargetRateValidator() => new TargetRateValidator(this.CreateGlobalInstanceSettings(), this.log);

		/// <summary>
		/// This is the only service created here that gets neither the retry count nor the timeout.
		/// </summary>
		public IUserManagerService CreateUserManagerService(ClientConfiguration configuration) =>
			new UserManagerService(this.ConnectionInfo, configuration, this.log);

		public IWorkspaceService CreateWorkspaceService() =>
			new WorkspaceService(this.ConnectionInfo, this.log, this.MaxRetryAttempts, this.TimeoutSeconds);

		/// <summary>
		/// Each call builds new settings over a new InstanceSettingService, so the throttler and
		/// the validator share no settings instance.
		/// </summary>
		private IGlobalInstanceSettings CreateGlobalInstanceSettings() =>
			new GlobalInstanceSettings(
				new InstanceSettingService(this.ConnectionInfo, this.log, this.MaxRetryAttempts, this.TimeoutSeconds),
				this.log);
	}
}
