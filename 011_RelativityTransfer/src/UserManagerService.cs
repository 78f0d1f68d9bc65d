/*
 * Logs in to the UserManager web service and obtains a distributed authentication token, which it
 * stores in DistributedToken. Login first runs Initialize, which sets the process-wide TLS
 * protocols once per instance. It then retries the whole login sequence under an
 * exponential-backoff policy. Each attempt uses a new disposable client that clears cookies,
 * checks the credential, logs in unless integrated security is in use, and requests the token.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using Polly;
using Relativity.Transfer.External.UserManager;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	internal sealed class UserManagerService : IUserManagerService
	{
		private readonly ClientConfiguration configuration;
		private readonly ITransferLog log;
		private bool initialized;
		private bool disposed;

		/// <summary>
		/// Takes the retry count and timeout from the configuration. The second constructor lets
		/// callers override both values.
		/// </summary>
		public UserManagerService(RelativityConnectionInfo connectionInfo, ClientConfiguration configuration, ITransferLog log)
			: this(
				connectionInfo,
				configuration,
				log,
				configuration.MaxHttpRetryAttempts,
				configuration.HttpTimeoutSeconds)
		{
		}

		public UserManagerService(
			RelativityConnectionInfo connectionInfo,
			ClientConfiguration configuration,
			ITransferLog log,
			int maxRetryAttempts,
			double timeoutSeconds)
		{
			if (connectionInfo == null)
			{
				throw new ArgumentNullException(nameof(connectionInfo));
			}

			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}

			if (log == null)
			{
				throw new ArgumentNullException(nameof(log));
			}

			this.configuration = configuration;
			this.ConnectionInfo = connectionInfo;
			this.log = log;
			this.DistributedToken = null;
			this.MaxRetryAttempts = maxRetryAttempts;
			this.TimeoutSeconds = timeoutSeconds;
		}

		public RelativityConnectionInfo ConnectionInfo { get; }

		public string DistributedToken { get; private set; }

		/// <summary>
		/// This is the number of retries after the first attempt, so a value of 3 allows up to four
		/// login attempts.
		/// </summary>
		public int MaxRetryAttempts { get; set; }

		public double TimeoutSeconds { get; set; }

		public void Login()
		{
			this.Initialize();
			// Any exception retries the whole sequence, including the InvalidOperationException
			// values thrown below. The waits are 2, 4 and 8 seconds. After the last retry the
			// exception propagates to the caller.
			Policy.Handle<Exception>()
				.WaitAndRetry(
					this.MaxRetryAttempts,
					retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
					(exception, span) => this.log.LogError(exception, $"Login - retry span: {span}"))
				.Execute(() =>
					{
						// Cookies are cleared before each attempt, so a retry starts without the
						// previous session's cookies.
						using (UserManager userManager = new UserManager())
						{
							userManager.Credentials = WebApiService.GetWebApiHttpCredential(this.ConnectionInfo).CreateCredentials();
							userManager.CookieContainer = this.configuration.CookieContainer;
							userManager.Timeout = (int)TimeSpan.FromSeconds(this.TimeoutSeconds).TotalMilliseconds;
							userManager.Url = UrlHelper.Combine(WebApiService.GetWebApiServiceUrl(this.ConnectionInfo, this.log), "UserManager.asmx").ToString();

							userManager.ClearCookiesBeforeLogin();

							// The cast runs before the integrated-security check, so every
							// credential type must produce a NetworkCredential or the attempt
							// fails.
							System.Net.NetworkCredential networkCredential = this.ConnectionInfo.Credential.CreateCredentials() as System.Net.NetworkCredential;
							if (networkCredential == null)
							{
								throw new InvalidOperationException(string.Format(
									CultureInfo.CurrentCulture,
									CoreStrings.HttpCredentialNotSupportedMessage,
									this.ConnectionInfo.Credential.GetType()));
							}

							if (!GlobalSettings.Instance.CommandLineModeEnabled)
							{
								this.log.LogInformation("Preparing to perform a login via distributed API...");
							}

							// With integrated security the username and password login is skipped,
							// and the token is requested directly.
							if (!(this.ConnectionInfo.Credential is IntegratedSecurityCredential) &&
							    !userManager.Login(networkCredential.UserName, networkCredential.Password))
							{
								throw new InvalidOperationException(CoreStrings.DistributedLoginFailedMessage);
							}

							if (!GlobalSettings.Instance.CommandLineModeEnabled)
							{
								this.log.LogInformation("Successfully performed a login using the distributed API.");

								this.log.LogInformation("Preparing to request a distributed login token...");
							}

							// A null or whitespace token counts as a failed attempt, which
							// triggers a retry.
							this.DistributedToken = userManager.GenerateDistributedAuthenticationToken();
							if (string.IsNullOrWhiteSpace(this.DistributedToken))
							{
								throw new InvalidOperationException(CoreStrings.DistributedTokenInvalidMessage);
							}

							if (!GlobalSettings.Instance.CommandLineModeEnabled)
							{
								this.log.LogInformation("Successfully retrieved a distributed login token.");
							}
						}
					});
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the disposed flag is set. Each UserManager client is already disposed by the using
		/// block in Login.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				this.disposed = true;
			}
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Disposed via dispose pattern.")]
		private void Initialize()
		{
			if (this.initialized)
			{
				return;
			}

			// ServicePointManager.SecurityProtocol is static, so this setting affects every HTTP
			// connection in the process, not just this service.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11
												    | SecurityProtocolType.Tls12;

			this.initialized = true;
		}
	}
}
