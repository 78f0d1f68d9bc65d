namespace Relativity.Transfer
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;

	using Relativity.Transfer.Dto;
	using Relativity.Transfer.Resources;

	/// <summary>
	/// Represents a service for submitting metric information to the APM data collection services residing within Relativity.
	/// </summary>
	internal class ApmMetricsService : RestServiceBase, IApmMetricsService
	{
		/// <summary>
		/// Substituted for the credential name and host whenever the job ran without a credential,
		/// so those metric fields are never null.
		/// </summary>
		private const string DefaultEmptyValue = "N/A";

		/// <summary>
		/// Initializes a new instance of the <see cref="ApmMetricsService" /> class.
		/// </summary>
		/// <param name="connectionInfo">Represents the connection information for the Relativity instance.</param>
		public ApmMetricsService(RelativityConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ApmMetricsService" /> class.
		/// </summary>
		/// <param name="connectionInfo">Represents the connection information for the Relativity instance.</param>
		/// <param name="log">An object for tracking the processes state.</param>
		public ApmMetricsService(RelativityConnectionInfo connectionInfo, ITransferLog log)
			: base(connectionInfo, log)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ApmMetricsService" /> class.
		/// </summary>
		/// <param name="connectionInfo">Represents the connection information for the Relativity instance.</param>
		/// <param name="log">An object for tracking the processes state.</param>
		/// <param name="maxRetryAttempts">The max number of HTTP request retry attempts in case of a timeout or network issue.</param>
		/// <param name="timeoutSeconds">The amount of time in seconds for the HTTP request to wait before timing out.</param>
		public ApmMetricsService(RelativityConnectionInfo connectionInfo, ITransferLog log, int maxRetryAttempts, double timeoutSeconds)
			: base(connectionInfo, log, maxRetryAttempts, timeoutSeconds)
		{
		}

		/// <summary>
		/// Sends the result for the telemetry purposes.
		/// </summary>
		/// <param name="result">Represents the result of the transfer.</param>
		/// <param name="token">Represents the cancellation token for cancelling the async operation.</param>
		/// <returns>Returns a task of the async operation.</returns>
		public async Task SubmitTransferResultMetricsAsync(ITransferResult result, CancellationToken token)
		{
			// Checked before any awaits so a null result fails synchronously, without a workspace
			// lookup.
			if (result == null)
			{
				throw new ArgumentNullException(nameof(result));
			}

			// Resolves to Guid.Empty rather than throwing when the workspace is unknown or the
			// lookup fails, so a metric is still sent.
			Guid workspaceGuid = await this.GetWorkspaceGuidAsync(token).ConfigureAwait(false);
			ITransferStatistics lastStatistic = CreateTransferStatistics(result);
			string application = CreateApplication(result);
			AsperaCredential asperaCredential = CreateAsperaCredential(result);
			ApmMetric metric = CreateApmMetric(result, lastStatistic, application, asperaCredential, workspaceGuid);
			// Each call reports a count of exactly one job result; any per-job numbers travel in
			// the custom data.
			await this.SubmitCountAsync(metric, 1).ConfigureAwait(false);
		}

		/// <summary>
		/// Returns null when the configuration has no credential; the name and host getters map
		/// that null to the default value.
		/// </summary>
		private static AsperaCredential CreateAsperaCredential(ITransferResult result)
		{
			AsperaCredential credential = null;
			if (result.Configuration.Credential != null)
			{
				credential = new AsperaCredential(result.Configuration.Credential);
			}

			return credential;
		}

		/// <summary>
		/// Falls back from the request application to the request name, then the global application
		/// name, then a fixed literal, so the metric never carries an empty application.
		/// </summary>
		private static string CreateApplication(ITransferResult result)
		{
			string application = result.Request.Application;
			if (string.IsNullOrEmpty(application))
			{
				application = result.Request.Name;
			}

			if (string.IsNullOrEmpty(application))
			{
				application = GlobalSettings.Instance.ApplicationName;
			}

			if (string.IsNullOrEmpty(application))
			{
				application = "transfer-api";
			}

			return application;
		}

		/// <summary>
		/// A result with no statistics gets a zeroed placeholder so the job error and request total
		/// fields still have values; otherwise the latest entry wins.
		/// </summary>
		private static ITransferStatistics CreateTransferStatistics(ITransferResult result)
		{
			ITransferStatistics statistics;
			if (result.Statistics.Count == 0)
			{
				statistics = new TransferStatistics(result.Request)
				{
					JobErrorMessage = string.Empty,
					JobErrorCode = 0,
					TotalRequestBytes = 0,
					TotalRequestFiles = 0,
					TransferRateMbps = 0.0
				};
			}
			else
			{
				statistics = result.Statistics.Last();
			}

			return statistics;
		}

		/// <summary>
		/// Builds the job result metric; the average rate comes from the result while the weighted
		/// rate, error fields and request totals come from the last statistics entry.
		/// </summary>
		public static ApmMetric CreateApmMetric(ITransferResult result, ITransferStatistics lastStatistic, string application, AsperaCredential asperaCredential, Guid workspaceGuid)
		{
			return new ApmMetric
			{
				Name = "Relativity.DataTransfer.TransferJobResult",
				CustomData =
					{
						{
							"Application", 
							application
						},
						{
							"AverageTransferRateMbps", 
							result.TransferRateMbps
						},
						{
							"BatchNumber", 
							result.Request.BatchNumber
						},
						{
							"Client", 
							result.Configuration.Client.ToString()
						},
						{
							"ClientRequestId", 
							result.Request.ClientRequestId
						},
						{
							"ConfigurationBadPathErrorsRetry", 
							result.Configuration.BadPathErrorsRetry
						},
						{
							"ConfigurationCredential", 
							GetAsperaCredentialName(asperaCredential)
						},
						{
							"AsperaHost", 
							GetAsperaCredentialHost(asperaCredential)
						},
						{
							"ConfigurationFileNotFoundErrorsRetry", 
							result.Configuration.FileNotFoundErrorsRetry
						},
						{
							"ConfigurationFileTransferHint", 
							result.Configuration.FileTransferHint.ToString()
						},
						{
							"ConfigurationMinDataRateMbps", 
							result.Configuration.MinDataRateMbps
						},
						{
							"ConfigurationMaxJobParallelism", 
							result.Configuration.MaxJobParallelism
						},
						{
							"ConfigurationMaxJobRetryAttempts", 
							result.Configuration.MaxJobRetryAttempts
						},
						{
							"ConfigurationOverwriteFiles", 
							result.Configuration.OverwriteFiles
						},
						{
							"ConfigurationPermissionErrorsRetry", 
							result.Configuration.PermissionErrorsRetry
						},
						{
							"ConfigurationPreserveDates", 
							result.Configuration.PreserveDates
						},
						{
							"ConfigurationSkipTooLongPaths", 
							GlobalSettings.Instance.SkipTooLongPaths
						},
						{
							"ConfigurationTargetDataRateMbps", 
							result.Configuration.TargetDataRateMbps
						},
						{
							"ConfigurationTransferEmptyDirectories", 
							result.Configuration.TransferEmptyDirectories
						},
						{
							"Direction", 
							result.Request.Direction.ToString()
						},
						{
							"Elapsed", 
							result.Elapsed
						},
						{
							"ElapsedSeconds", 
							result.Elapsed.TotalSeconds
						},
						{
							"EndTime", 
							result.EndTime
						},
						{
							"JobId", 
							result.Request.JobId
						},
						{
							"JobErrorCode", 
							lastStatistic.JobErrorCode
						},
						{
							"JobErrorMessage", 
							lastStatistic.JobErrorMessage
						},
						{
							"JobMinDataRateMbps", 
							result.MinDataRateMbps
						},
						{
							"JobTargetDataRateMbps", 
							result.TargetDataRateMbps
						},
						{
							"OperatingSystem", 
							Environment.OSVersion.ToString()
						},
						{
							"OperatingSystemVersion", 
							Environment.OSVersion.Version.ToString()
						},
						{
							"OperatingSystem64Bit", 
							Environment.Is64BitOperatingSystem
						},
						{
							"Process64Bit", 
							Environment.Is64BitProcess
						},
						{
							"ProcessorCount", 
							Environment.ProcessorCount
						},
						{
							"RetryAttempts", 
							result.RetryCount
						},
						{
							"StartTime", 
							result.StartTime
						},
						{
							"Status", 
							result.Status.ToString()
						},
						{
							"TargetPath", 
							result.Request.TargetPath
						},
						{
							"TotalBadPathErrors", 
							result.TotalBadPathErrors
						},
						{
							"TotalBatchCount", 
							result.Request.TotalBatchCount
						},
						{
							"TotalFilePermissionErrors", 
							result.TotalFilePermissionErrors
						},
						{
							"TotalFilesNotFound", 
							result.TotalFilesNotFound
						},
						{
							"TotalRequestBytes", 
							lastStatistic.TotalRequestBytes
						},
						{
							"TotalRequestFiles", 
							lastStatistic.TotalRequestFiles
						},
						{
							"TotalTransferredBytes", 
							result.TotalTransferredBytes
						},
						{
							"TotalTransferredFiles", 
							result.TotalTransferredFiles
						},
						{
							"WeightedTransferRateMbps", 
							lastStatistic.TransferRateMbps
						},
						{
							"WorkspaceGuid", 
							workspaceGuid
						}
					}
			};
		}

		private static string GetAsperaCredentialHost(AsperaCredential asperaCredential)
		{
			if (asperaCredential == null)
			{
				return DefaultEmptyValue;
			}

			return asperaCredential.Host.ToString();
		}

		private static string GetAsperaCredentialName(AsperaCredential asperaCredential)
		{
			if (asperaCredential == null)
			{
				return DefaultEmptyValue;
			}

			return asperaCredential.Name;
		}

		/// <summary>
		/// Adds an incremental count value to the metric information.
		/// </summary>
		/// <param name="metric">Represents the metric information we are attempting to send to Relativity services.</param>
		/// <param name="count">Represents the count to report to Relativity.</param>
		/// <returns>Returns a task of the async operation.</returns>
		public Task SubmitCountAsync(ApmMetric metric, long count)
		{
			if (metric == null)
			{
				throw new ArgumentNullException(nameof(metric));
			}

			Log.LogDebug("Preparing to submit the '{Name}' metric - Count = {Count} to the '{Host}' Relativity instance.", metric.Name, count, this.ConnectionInfo.Host);

			// A new client per call picks up the current timeout and retry limit of this service.
			var restClient = new RestClient(new HttpConnectionInfo(this.ConnectionInfo), this.Log, this.TimeoutSeconds, this.MaxRetryAttempts);
			// The count endpoint takes the metric wrapped in a DTO, unlike the timer endpoint,
			// which takes the metric as it stands.
			var requestContent = new { metric = new ApmMetricDto(metric.Name, metric.CustomData), count };
			string requestContentJson = SerializationHelper.SerializeToJson(requestContent);
			// Backoff grows as 2 to the power of the attempt, so attempts 1, 2 and 3 wait 2, 4 and
			// 8 seconds. CancellationToken.None means a caller cannot cancel the post.
			Task<string> task = restClient.RequestJsonPostAsync("/relativity.rest/api/Relativity.Telemetry.Services.Metrics.IMetricsModule/APM%20Manager/LogCountAsync", requestContentJson, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)), (exception, timespan, context) => Log.LogError(exception, "Retry - {Timespan} - Failed to submit the metric information to the '{Host}' Relativity instance.", timespan, this.ConnectionInfo.Host), (code) => "APM log count", (code) => string.Format(CultureInfo.CurrentCulture, CoreStrings.LogCountHttpPostExceptionMessage, this.ConnectionInfo.Host), CancellationToken.None);

			// This is logged once the post has started, not after it finishes; the returned task
			// still has to be awaited to see a failure.
			Log.LogDebug("Successfully submitted the '{Name}' metric - Count = {Count} to the '{Host}' Relativity instance.", metric.Name, count, this.ConnectionInfo.Host);

			return task;
		}

		/// <summary>
		/// Adds an incremental count value to the metric information.
		/// </summary>
		/// <param name="metric">Represents the metric information we are attempting to send to Relativity services.</param>
		/// <param name="milliseconds">Represents a counter timer value, in milliseconds, to report to Relativity.</param>
		/// <returns>Returns a task of the async operation.</returns>
		public Task SubmitTimerAsync(ApmMetric metric, double milliseconds)
		{
			if (metric == null)
			{
				throw new ArgumentNullException(nameof(metric));
			}

			Log.LogDebug("Preparing to submit the '{Name}' timer metric (Milliseconds = {Milliseconds}) to the '{Host}' Relativity instance.", metric.Name, milliseconds, this.ConnectionInfo.Host);

			var restClient = new RestClient(new HttpConnectionInfo(this.ConnectionInfo), this.Log, this.TimeoutSeconds, this.MaxRetryAttempts);
			var requestContent = new { metric, milliseconds };
			string requestContentJson = SerializationHelper.SerializeToJson(requestContent);
			// Uses the same exponential backoff and error message resource as the count
			// submission.
			Task<string> task = restClient.RequestJsonPostAsync("/relativity.rest/api/Relativity.Telemetry.Services.Metrics.IMetricsModule/APM%20Manager/LogTimerAsync", requestContentJson, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)), (exception, timespan, context) => Log.LogError(exception, "Retry - {Timespan} - Failed to submit the timer metric information to the '{Host}' Relativity instance.", timespan, this.ConnectionInfo.Host), (code) => "APM log timer count", (code) => string.Format(CultureInfo.CurrentCulture, CoreStrings.LogCountHttpPostExceptionMessage, this.ConnectionInfo.Host), CancellationToken.None);

			Log.LogDebug("Successfully submitted the '{Name}' timer metric (Milliseconds = {Milliseconds}) to the '{Host}' Relativity instance.", metric.Name, milliseconds, this.ConnectionInfo.Host);

			return task;
		}

		private async Task<Guid> GetWorkspaceGuidAsync(CancellationToken token)
		{
			// A workspace id of -1 has no workspace to look up, so the empty GUID is returned
			// without a service call.
			if (this.ServiceFactory.ConnectionInfo.WorkspaceId == Workspace.AdminWorkspaceId)
			{
				return Guid.Empty;
			}

			try
			{
				string workspaceKey = CoreMemoryCacheKeys.CreateWorkspaceKey(ServiceFactory.ConnectionInfo.Host, ServiceFactory.ConnectionInfo.WorkspaceId);

				using (MemoryCacheRepository memoryCache = new MemoryCacheRepository(TransferCache.Default))
				{
					// A cache hit avoids the service call; a workspace fetched on a miss is not
					// added to the cache here.
					Workspace workspace = memoryCache.SelectByKey<Workspace>(workspaceKey);

					if (workspace == null)
					{
						IWorkspaceService workspaceService = this.ServiceFactory.CreateWorkspaceService();

						workspace = await workspaceService.GetWorkspaceAsync(this.ServiceFactory.ConnectionInfo.WorkspaceId, token).ConfigureAwait(false);
					}

					// Only the first GUID of the workspace is reported; a workspace with none
					// yields Guid.Empty.
					return workspace != null ? workspace.Guids.FirstOrDefault() : Guid.Empty;
				}
			}
			catch (Exception ex)
			{
				// Swallow the exception if we get anything back from the service.
				Log.LogError(ex, "Failed to retrieve the workspace '{WorkspaceId}' GUID values.", this.ConnectionInfo.WorkspaceId);
			}

			return Guid.Empty;
		}
	}
}
