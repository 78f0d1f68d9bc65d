/*
 * Reads instance settings from the RelativityManager web service. GetInstanceSettingsAsync builds
 * a fresh client through Initialize and runs the call under a Polly retry policy. It turns the
 * first table of the returned DataSet into InstanceSetting objects. The single-setting lookup and
 * the cloud flag are layered on top of that call, so each of them fetches the whole table again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Relativity.Transfer.External.RelativityManager;

namespace Relativity.Transfer
{
	internal sealed class RelativityManagerService : WebApiService, IRelativityManagerService
	{
		public RelativityManagerService(
			RelativityConnectionInfo connectionInfo,
			ClientConfiguration configuration,
			IUserManagerService userManagerService,
			ITransferLog log) : base(connectionInfo, configuration, userManagerService, log)
		{
		}

		public RelativityManagerService(
			RelativityConnectionInfo connectionInfo,
			ClientConfiguration configuration,
			IUserManagerService userManagerService,
			ITransferLog log,
			int maxRetryAttempts,
			double timeoutSeconds) : base(connectionInfo, configuration, userManagerService, log, maxRetryAttempts, timeoutSeconds)
		{
		}

		private RelativityManager RelativityManagerInstance { get; set; }

		public Task<IEnumerable<InstanceSetting>> GetInstanceSettingsAsync(CancellationToken token)
		{
			Initialize();
			// Retries on any exception, waiting 2^attempt seconds: 2, 4, then 8 seconds for three
			// retries. Each failure is logged and passed to CheckLogin before the wait.
			return Policy.Handle<Exception>()
				.WaitAndRetryAsync(
					MaxRetryAttempts,
					retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
					(exception, span) =>
						{
							Log.LogError(exception, $"Get RDC configuration failed - retry span: {span}");
							CheckLogin(exception);
						})
				.ExecuteAsync<IEnumerable<InstanceSetting>>(
				async ct =>
					{
						DataSet settings = await Task.Factory.FromAsync(
													RelativityManagerInstance.BeginRetrieveRdcConfiguration,
													RelativityManagerInstance.EndRetrieveRdcConfiguration,
													null)
												.ConfigureAwait(false);
						List<InstanceSetting> retVal = new List<InstanceSetting>();

						// A response with no tables, or without all three of the Name, Section and
						// Value columns, yields an empty list rather than an error.
						if (settings.Tables.Count <= 0)
						{
							return retVal;
						}

						DataTable dataTable = settings.Tables[0];
						if (!dataTable.Columns.Contains("Name")
						    || !dataTable.Columns.Contains("Section")
						    || !dataTable.Columns.Contains("Value"))
						{
							return retVal;
						}

						foreach (DataRow row in settings.Tables[0].Rows)
						{
							// The service supplies only name, section and value. The `as string`
							// casts turn DBNull cells into null.
							InstanceSetting setting = new InstanceSetting
							{
								ArtifactId = 0,
								Description = null,
								InitialValue = null,
								Machine = null,
								Name = row["Name"] as string,
								Section = row["Section"] as string,
								Value = row["Value"] as string
							};
							retVal.Add(setting);
						}

						return retVal;
					},
				token);
		}
		
		public async Task<InstanceSetting> GetSingleInstanceSettingAsync(string section, string name, CancellationToken token)
		{
			IEnumerable<InstanceSetting> settings = await GetInstanceSettingsAsync(token).ConfigureAwait(false);

			// The match is case-insensitive on both section and name. It returns the first match,
			// or null when none is found.
			return settings.FirstOrDefault(
				x => string.Compare(x.Section, section, StringComparison.OrdinalIgnoreCase) == 0 &&
					string.Compare(x.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
		}

		public async Task<bool> GetCloudInstanceAsync(CancellationToken token)
		{
			InstanceSetting cloudInstanceSetting = await GetSingleInstanceSettingAsync(
											 "Relativity.Core",
											 "CloudInstance",
											 token)
										 .ConfigureAwait(false);
			if (cloudInstanceSetting == null)
			{
				return false;  // Default to false if something is wrong
			}

			// bool.TryParse accepts "true" in any letter case. Any value that is unparsable, such
			// as "yes", or null is treated as false.
			return bool.TryParse(cloudInstanceSetting.Value, out bool cloudValue) && cloudValue;
		}

		protected override void Dispose(bool disposing)
		{
			// The base class is disposed first, then the SOAP client created by Initialize.
			base.Dispose(disposing);

			if (disposing && RelativityManagerInstance != null)
			{
				RelativityManagerInstance.Dispose();
				RelativityManagerInstance = null;
			}
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "This is OK")]
		protected override void Initialize()
		{
			base.Initialize();

			// For example, a TimeoutSeconds of 100 gives a Timeout of 100000 milliseconds. The URL
			// is the web API service URL with RelativityManager.asmx appended.
			RelativityManagerInstance = new RelativityManager
				{
					Credentials = WebApiService.GetWebApiHttpCredential(ConnectionInfo).CreateCredentials(),
					CookieContainer = Configuration.CookieContainer,
					Timeout = (int)TimeSpan.FromSeconds(TimeoutSeconds).TotalMilliseconds,
					Url = UrlHelper.Combine(WebApiService.GetWebApiServiceUrl(ConnectionInfo, Log), "RelativityManager.asmx").ToString()
				};
		}
	}
}
