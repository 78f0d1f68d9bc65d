/*
 * Holds the connection, log, retry count and timeout that the derived REST services share, and
 * passes them on to every service it creates. The constructors chain down to the four-argument
 * one, with defaults of 5 retries, 300 seconds and a NullTransferLog.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// The base of the services that call the platform's REST API.
	/// </summary>
	internal abstract class RestServiceBase
	{
		private const int DefaultMaxRetryAttempts = 5;
		private const double DefaultTimeoutSeconds = 300.0;

		protected RestServiceBase(RelativityConnectionInfo connectionInfo)
			: this(connectionInfo, new NullTransferLog())
		{
		}

		protected RestServiceBase(RelativityConnectionInfo connectionInfo, ITransferLog log)
			: this(connectionInfo, log, DefaultMaxRetryAttempts, DefaultTimeoutSeconds)
		{
		}

		protected RestServiceBase(RelativityConnectionInfo connectionInfo, ITransferLog log, int maxRetryAttempts, double timeoutSeconds)
		{
			this.ConnectionInfo = connectionInfo ?? throw new ArgumentNullException(nameof(connectionInfo));
			this.Log = log ?? throw new ArgumentNullException(nameof(log));
			this.MaxRetryAttempts = maxRetryAttempts;
			this.TimeoutSeconds = timeoutSeconds;
		}

		public RelativityConnectionInfo ConnectionInfo { get; }

		/// <summary>
		/// The retry count and timeout can be changed after construction. ServiceFactory and
		/// GetIsRelativityOneInstanceAsync read them on every call, so a change affects later
		/// requests only.
		/// </summary>
		public int MaxRetryAttempts { get; set; }

		public double TimeoutSeconds { get; set; }

		protected ITransferLog Log { get; }

		/// <summary>
		/// A new factory is built on every read, so it picks up the current MaxRetryAttempts and
		/// TimeoutSeconds.
		/// </summary>
		protected IRelativityServiceFactory ServiceFactory =>
			new ServiceFactory(this.ConnectionInfo, this.Log, this.MaxRetryAttempts, this.TimeoutSeconds);

		/// <summary>
		/// Whether the platform instance is a cloud instance (its "CloudInstance" instance setting).
		/// </summary>
		protected Task<bool> GetIsRelativityOneInstanceAsync(CancellationToken token) =>
			new InstanceSettingService(this.ConnectionInfo, this.Log, this.MaxRetryAttempts, this.TimeoutSeconds).GetCloudInstanceAsync(token);
	}
}
