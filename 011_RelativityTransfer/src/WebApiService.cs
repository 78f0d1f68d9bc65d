using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents the class which implements necessary logging and retry functionality for the Web API file i/o service.
	/// </summary>
	internal class WebApiService : IDisposable
	{
		/// <summary>
		/// The initialization flag.
		/// </summary>
		private bool initialized;

		/// <summary>
		/// The disposal flag.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Initializes a new instance of the <see cref="WebApiService"/> class.
		/// </summary>
		/// <param name="connectionInfo">The connection information.</param>
		/// <param name="configuration">The transfer configuration.</param>
		/// <param name="userManagerService">The user manager instance.</param>
		/// <param name="log">The transfer log.</param>
		public WebApiService(RelativityConnectionInfo connectionInfo, ClientConfiguration configuration,
			IUserManagerService userManagerService, ITransferLog log)
			: this(connectionInfo, configuration, userManagerService, log, configuration.MaxHttpRetryAttempts,
				configuration.HttpTimeoutSeconds)
		{
		}

		/// <summary>
		/// Takes retry count and timeout explicitly, so the values in the configuration are not
		/// used for these two settings.
		/// </summary>
		public WebApiService(RelativityConnectionInfo connectionInfo, ClientConfiguration configuration,
			IUserManagerService userManagerService, ITransferLog log, int maxRetryAttempts, double timeoutSeconds)
		{
			if (connectionInfo == null)
			{
				throw new ArgumentNullException(nameof(connectionInfo));
			}

			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}

			if (userManagerService == null)
			{
				throw new ArgumentNullException(nameof(userManagerService));
			}

			if (log == null)
			{
				throw new ArgumentNullException(nameof(log));
			}

			this.Configuration = configuration;
			this.ConnectionInfo = connectionInfo;
			this.UserManagerService = userManagerService;

			// The web service client is not built here. Initialize creates it on the first call,
			// so no request is made during construction.
			this.ServiceInstance = null;
			this.Log = log;

			this.initialized = false;

			// MaxRetryAttempts is read on every call. TimeoutSeconds is read only when the client
			// is built, so changing it after the first call does not change the client timeout.
			this.MaxRetryAttempts = maxRetryAttempts;
			this.TimeoutSeconds = timeoutSeconds;
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="WebApiService"/> class.
		/// </summary>
		~WebApiService()
		{
			// Perform the cleanup.
			this.Dispose(false);
		}

		/// <summary>
		/// Gets the connection information.
		/// </summary>
		/// <value>The connection information.</value>
		public RelativityConnectionInfo ConnectionInfo { get; }

		/// <summary>
		/// Gets or sets the maximum retry attempts.
		/// </summary>
		/// <value>The maximum retry attempts.</value>
		public int MaxRetryAttempts { get; set; }

		/// <summary>
		/// Gets or sets the timeout span.
		/// </summary>
		/// <value>The timeout span.</value>
		public double TimeoutSeconds { get; set; }

		/// <summary>
		/// Gets the transfer configuration.
		/// </summary>
		/// <value>The transfer configuration.</value>
		protected ClientConfiguration Configuration { get; }

		/// <summary>
		/// Gets the transfer log.
		/// </summary>
		/// <value>The transfer log.</value>
		protected ITransferLog Log { get; }

		/// <summary>
		/// Gets the web service instance.
		/// </summary>
		/// <value>The service instance.</value>
		protected FileIO ServiceInstance { get; private set; }

		/// <summary>
		/// Gets the user manager service.
		/// </summary>
		/// <value>The user manager service.</value>
		protected IUserManagerService UserManagerService { get; }

		/// <summary>
		/// Gets the WebApi service URL.
		/// </summary>
		/// <param name="connectionInfo">The connection information.</param>
		/// <param name="log">The transfer log.</param>
		/// <returns>A service URL.</returns>
		public static Uri GetWebApiServiceUrl(RelativityConnectionInfo connectionInfo, ITransferLog log)
		{
			if (connectionInfo == null)
			{
				throw new ArgumentNullException(nameof(connectionInfo));
			}

			// It is possible that the WebApi service has already been assigned a URL.
			if (connectionInfo.WebApiServiceUrl != null)
			{
				// A URL that is already assigned is returned unchanged and no warning is logged.
				return connectionInfo.WebApiServiceUrl;
			}

			// This is written back into connectionInfo. Later calls with the same object take the
			// early return, so the warning is logged only once per connection object.
			connectionInfo.WebApiServiceUrl = UrlHelper.Combine(connectionInfo.Host, "RelativityWebAPI");

			log.LogWarning(
				"The WebApiServiceUrl wasn't assigned. Manually creating the {Url} URL to prevent failure.",
				connectionInfo.WebApiServiceUrl);

			return connectionInfo.WebApiServiceUrl;
		}

		/// <summary>
		/// Gets the web service credential.
		/// </summary>
		/// <param name="connectionInfo">The connection information.</param>
		/// <returns>
		/// The HTTP credential.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">connectionInfo</exception>
		public static IHttpCredential GetWebApiHttpCredential(RelativityConnectionInfo connectionInfo)
		{
			if (connectionInfo == null)
			{
				throw new ArgumentNullException(nameof(connectionInfo));
			}

			// A credential specific to the web API wins; the general connection credential is used
			// only when that one is null.
			return connectionInfo.WebApiServiceCredential ?? connectionInfo.Credential;
		}

		/// <summary>
		/// Get the BCP share path from the Web API service.
		/// </summary>
		/// <param name="workspaceId">The workspace identifier.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>
		/// A BCP share path.
		/// </returns>
		/// <exception cref="System.ArgumentOutOfRangeException">The <paramref name="workspaceId" /> must be larger than 0 or -1.</exception>
		public Task<string> GetBcpSharePathAsync(int workspaceId, CancellationToken token)
		{
			// Accepts positive identifiers and the single value -1. Zero and every other negative
			// value are rejected before any request is made.
			if (workspaceId < 1 && workspaceId != Workspace.AdminWorkspaceId)
			{
				throw new ArgumentOutOfRangeException(nameof(workspaceId));
			}

			// Must run before the policy executes, because the delegates below dereference
			// ServiceInstance.
			this.Initialize();

			// Note: Only the task in question and any other tasks added to the cancellation token will be cancelled.
			return
				Policy
					.Handle<Exception>()
					.WaitAndRetryAsync(
						this.MaxRetryAttempts,
						retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
						(exception, span) =>
						{
							// Every exception type is retried. After the first attempt there are
							// up to MaxRetryAttempts more, with waits of 2^n seconds. For 3
							// retries that is 2, 4 and 8 seconds, 14 seconds in all.
							this.Log.LogError(exception, $"Get BCP share path failed - retry span: {span}");
							// Runs before the next attempt, so an expired or denied session gets a
							// new login before the call is repeated.
							this.CheckLogin(exception);
						})
					.ExecuteAsync(ct =>
					{
						// Use this method when an APM is available and TAP is expected.
						var task = Task.Factory.FromAsync(
							(callback, stateObject) => this.ServiceInstance.BeginGetBcpSharePath(workspaceId, callback, stateObject),
							this.ServiceInstance.EndGetBcpSharePath,
							null);

						// This is done since the above functional call lacks support of cancellation tokens.
						task.Wait(token);
						// Wait blocks until the call finishes or the token is cancelled. A faulted
						// call is thrown here as an AggregateException, and that is what the retry
						// policy sees.
						return task;
					}, token);
		}

		/// <summary>
		/// Get the BCP share storage report from the Web API service.
		/// </summary>
		/// <param name="workspaceId">The workspace identifier.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>
		/// A BCP share storage report.
		/// </returns>
		/// <exception cref="System.ArgumentOutOfRangeException">The <paramref name="workspaceId" /> must be larger than 0 or -1.</exception>
		public Task<BcpStorageReport> GetBcpShareStorageReportAsync(int workspaceId, CancellationToken token)
		{
			if (workspaceId < 1 && workspaceId != Workspace.AdminWorkspaceId)
			{
				throw new ArgumentOutOfRangeException(nameof(workspaceId));
			}

			this.Initialize();

			return
				Policy
					.Handle<Exception>()
					.WaitAndRetryAsync(
						this.MaxRetryAttempts,
						retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
						(exception, span) =>
						{
							this.Log.LogError(exception, $"Get BCP share space report failed - retry span: {span}");
							this.CheckLogin(exception);
						})
					.ExecuteAsync(async ct =>
					{
						// Use this method when only an APM is available and TAP is expected.
						var report = await Task.Factory
							.FromAsync(
								(callback, stateObject) => this.ServiceInstance.BeginGetBcpShareSpaceReport(workspaceId, callback, stateObject),
								this.ServiceInstance.EndGetBcpShareSpaceReport,
								null)
							.ConfigureAwait(false);
						// Each report row is treated as a label at index 0 and a value at index 1.
						// A duplicate label or a row shorter than two entries throws, and the
						// whole call is then retried.
						var convertedResults = report.ToDictionary(line => line[0], line => line[1]);
						// Labels that are absent leave their properties at default values. Labels
						// are matched exactly and case-sensitively.
						var storageReport = new BcpStorageReport();
						if (convertedResults.ContainsKey("Drive Name"))
						{
							storageReport.DriveName = convertedResults["Drive Name"];
						}

						if (convertedResults.ContainsKey("Free Space"))
						{
							// The "Free Space" row maps to TotalAvailableBytes. Any value that
							// cannot be parsed becomes 0 rather than failing the report.
							storageReport.TotalAvailableBytes = this.TryGetStorageReportBytes(convertedResults["Free Space"]);
						}

						if (convertedResults.ContainsKey("Used Space"))
						{
							storageReport.TotalUsedBytes = this.TryGetStorageReportBytes(convertedResults["Used Space"]);
						}

						if (convertedResults.ContainsKey("Total Space"))
						{
							storageReport.TotalBytes = this.TryGetStorageReportBytes(convertedResults["Total Space"]);
						}

						return storageReport;
					}, token);
		}

		/// <summary>
		/// Validate the BCP share access from the Web API service.
		/// </summary>
		/// <param name="workspaceId">The workspace identifier.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>
		/// <c>true</c> if the BCP share is valid; otherwise <c>false</c>.
		/// </returns>
		/// <exception cref="System.ArgumentOutOfRangeException">The <paramref name="workspaceId" /> must be larger than 0 or -1.</exception>
		public Task<bool> ValidateBcpShareAsync(int workspaceId, CancellationToken token)
		{
			if (workspaceId < 1 && workspaceId != Workspace.AdminWorkspaceId)
			{
				throw new ArgumentOutOfRangeException(nameof(workspaceId));
			}

			this.Initialize();

			return
				Policy
					.Handle<Exception>()
					.WaitAndRetryAsync(
						this.MaxRetryAttempts,
						retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
						(exception, span) =>
						{
							this.Log.LogError(exception, $"Validate BCP Share failed - retry span: {span}");
							this.CheckLogin(exception);
						})
					.ExecuteAsync(async ct =>
					{
						// Use this method when only an APM is available and TAP is expected.
						return await Task.Factory
							.FromAsync(
								(callback, stateObject) => this.ServiceInstance.BeginValidateBcpShare(workspaceId, callback, stateObject),
								this.ServiceInstance.EndValidateBcpShare,
								null)
							.ConfigureAwait(false);
					}, token);
		}

		/// <summary>
		/// Performs tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Perform the clean up.
			this.Dispose(true);

			// Suppress finalize per Microsoft guidelines.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Check to see if the exception was caused by not being logged in.
		/// </summary>
		/// <param name="exception">The exception encountered during transfer.</param>
		protected void CheckLogin(Exception exception)
		{
			// Both the exception text and its inner exception text are searched for the markers,
			// ignoring case.
			var stacks = new List<string> { exception.ToString() };

			// Add the inner exception stack if one exists.
			stacks.Add(exception.InnerException?.ToString() ?? string.Empty);
			var accessDenied = stacks.Any(x => x.IndexOf("kcuraaccessdeniedmarker", StringComparison.OrdinalIgnoreCase) != -1);
			var notLoggedIn = stacks.Any(x => x.IndexOf("NeedToReLoginException", StringComparison.OrdinalIgnoreCase) != -1);
			// Access denied is checked first. Both markers lead to the same new login, and an
			// exception with neither marker leaves the session untouched.
			if (accessDenied)
			{
				this.Log.LogInformation("An access denied exception occurred and requesting a new distributed login token.");
				this.UserManagerService.Login();
			}
			else if (notLoggedIn)
			{
				// The token state only decides which message is logged; Login is called in either
				// case.
				this.Log.LogInformation(string.IsNullOrWhiteSpace(this.UserManagerService.DistributedToken)
					? "The distributed login token is null or empty and requesting a distributed login token."
					: "The distributed login token has expired and requesting a new distributed login token.");
				this.UserManagerService.Login();
			}
		}

		/// <summary>
		/// Performs tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Repeated Dispose calls, and a finalizer running after Dispose, do nothing.
			if (this.disposed)
			{
				return;
			}

			// The client is disposed only on an explicit Dispose call, never from the finalizer.
			if (disposing && this.ServiceInstance != null)
			{
				this.ServiceInstance.Dispose();
			}

			this.disposed = true;
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		[SuppressMessage(
			"Microsoft.Reliability",
			"CA2000:Dispose objects before losing scope",
			Justification = "Disposed via dispose pattern.")]
		protected virtual void Initialize()
		{
			// The client is built once per instance. Later calls reuse it with the credential, URL
			// and timeout captured at that time.
			if (this.initialized)
			{
				return;
			}

			// Create an instance of the file i/o web service.
			this.ServiceInstance = new FileIO
			{
				Credentials = GetWebApiHttpCredential(this.ConnectionInfo).CreateCredentials(),
				CookieContainer = this.Configuration.CookieContainer,
				Timeout = (int)TimeSpan.FromSeconds(this.TimeoutSeconds).TotalMilliseconds,
				Url = UrlHelper.Combine(GetWebApiServiceUrl(this.ConnectionInfo, this.Log), "FileIO.asmx").ToString()
			};

			// This flag set is process-wide and affects every ServicePointManager connection in
			// the AppDomain. It removes SSL 3, adds TLS 1.2 and keeps all other protocols already
			// enabled.
			ServicePointManager.SecurityProtocol =
				(ServicePointManager.SecurityProtocol & ~SecurityProtocolType.Ssl3) | SecurityProtocolType.Tls12;

			this.initialized = true;
		}

		/// <summary>
		/// Tries to convert the storage report value into an long.
		/// </summary>
		/// <param name="value">The storage report value.</param>
		/// <returns>A byte value.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "This is done by design.")]
		private long TryGetStorageReportBytes(string value)
		{
			try
			{
				// Expects text such as "512 MB". The " MB" suffix is stripped and the number is
				// parsed with the current culture, then read as megabytes and converted to bytes.
				return Convert.ToInt64(ByteSize.FromMegaBytes(Convert.ToDouble(value.Replace(" MB", string.Empty))).Bytes);
			}
			catch (Exception exception)
			{
				this.Log.LogError(exception, "Failed to convert the {BcpValue} BCP storage report value to a long data type.", value);
				// Any parse or conversion failure yields 0. A 0 result can therefore mean either
				// an unreadable value or a true zero.
				return 0;
			}
		}
	}
}
