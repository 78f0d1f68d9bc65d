namespace Relativity.Transfer
{
	/// <summary>
	/// The i relativity service factory.
	/// </summary>
	public interface IRelativityServiceFactory
	{
		/// <summary>
		/// Gets the current set of connection properties for the server service.
		/// </summary>
		/// <value>The current set of connection properties.</value>
		RelativityConnectionInfo ConnectionInfo { get; }

		/// <summary>
		/// Gets or sets the maximum number of retry attempts to facilitate in communications.
		/// </summary>
		/// <value>The maximum number of retry.</value>
		int MaxRetryAttempts { get; set; }

		/// <summary>
		/// Gets or sets the timeout in seconds to facilitate in communications.
		/// </summary>
		/// <value>The timeout in seconds.</value>
		double TimeoutSeconds { get; set; }

		/// <summary>
		/// Creates the credential service.
		/// </summary>
		/// <returns>Defines an instance of <see cref="ICredentialService"/>.</returns>
		ICredentialService CreateCredentialService();

		/// <summary>
		/// Creates the apm service.
		/// </summary>
		/// <returns>Defines an instance of <see cref="IApmMetricsService"/>.</returns>
		IApmMetricsService CreateApmMetricsService();

		/// <summary>
		/// Creates the instance details service.
		/// </summary>
		/// <returns>Defines an instance of <see cref="IInstanceDetailsService"/>.</returns>
		IInstanceDetailsService CreateInstanceDetailsService();
		
		/// <summary>
		/// Creates a <see cref="ITargetRateValidator"/> instance that determines if the target data rate is less than the minimum rate.
		/// </summary>
		/// <returns>An instance of <see cref="ITargetRateValidator"/>.</returns>
		ITargetRateValidator CreateTargetRateValidator();

		/// <summary>
		/// Creates a <see cref="ITargetRateThrottler"/> instance that determines if the target data rate exceeds the rate ascp allows.
		/// </summary>
		/// <returns>An instance of <see cref="ITargetRateThrottler"/>.</returns>
		ITargetRateThrottler CreateTargetRateThrottler();

		/// <summary>
		/// The factory method to create an instance of <see cref="IRelativityManagerService"/>.
		/// </summary>
		/// <param name="service">The user manager service.</param>
		/// <param name="configuration">The client configuration.</param>
		/// <returns>The <see cref="IRelativityManagerService"/> intance.</returns>
		IRelativityManagerService CreateRelativityManagerService(IUserManagerService service, ClientConfiguration configuration);

		/// <summary>
		/// Defines a service for interacting with the server resource pools.
		/// </summary>
		/// <returns>Defines an instance of <see cref="IResourcePoolService"/>.</returns>
		IResourcePoolService CreateResourcePoolService();

		/// <summary>
		/// Defines a service for interacting with the resource servers.
		/// </summary>
		/// <returns>Defines an instance of <see cref="IResourceServerService"/>.</returns>
		IResourceServerService CreateResourceServerService();

		/// <summary>
		/// The factory method to create an instance of <see cref="IUserManagerService"/>.
		/// </summary>
		/// <param name="configuration">The client configuration.</param>
		/// <returns>A <see cref="IUserManagerService"/> instance.</returns>
		IUserManagerService CreateUserManagerService(ClientConfiguration configuration);
		
		/// <summary>
		/// The workspace service.
		/// </summary>
		/// <returns>The <see cref="IWorkspaceService"/>.</returns>
		IWorkspaceService CreateWorkspaceService();

		/// <summary>
		/// Gets the path validation provider used to resolve and validate server paths.
		/// </summary>
		IPathValidationProvider PathValidationProvider { get; }
	}
}
