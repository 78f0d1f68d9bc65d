/*
 * Queries the Relativity REST API for resource servers that match a condition string and turns the
 * returned DTOs into ResourceServer, FileShareResourceServer or SqlResourceServer objects. Every
 * object is stamped with the flag from GetIsRelativityOneInstanceAsync. File share and SQL servers
 * also get Aspera credentials, fetched one server at a time. The constructors all chain to the
 * four-argument one, which stores the connection, log, retry count and timeout that each query
 * hands to a new RestClient and CredentialService. The overloads funnel into two string-condition
 * queries, and the SQL query reuses the generic resource server query before filtering by type
 * name.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;

	using Polly;

	using Relativity.Transfer.Dto;
	using Relativity.Transfer.Resources;

	/// <summary>
	///     Represents a service for interacting with Resource Server artifact(s) within the Relativity REST API.
	/// </summary>
	internal class ResourceServerService : RestServiceBase, IResourceServerService
	{
		/// <summary>
		/// Used to build each request's HttpConnectionInfo and each CredentialService, and supplies
		/// the host named in log and error messages.
		/// </summary>
		private readonly RelativityConnectionInfo connectionInfo;
		private readonly ITransferLog transferLog;

		/// <summary>
		///     Initializes a new instance of the <see cref="ResourceServerService" /> class.
		/// </summary>
		/// <param name="connectionInfo">
		///     The Relativity REST API connection information.
		/// </param>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "This object is properly disposed.")]
		public ResourceServerService(RelativityConnectionInfo connectionInfo)
			: this(connectionInfo, new NullTransferLog())
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="ResourceServerService" /> class.
		/// </summary>
		/// <param name="connectionInfo">
		///     The Relativity REST API connection information.
		/// </param>
		/// <param name="log">
		///     The log instance to write logs to whenever transfer-client events occur.
		/// </param>
		public ResourceServerService(RelativityConnectionInfo connectionInfo, ITransferLog log)
			: this(connectionInfo, log, ClientConfiguration.DefaultMaxHttpRetryAttempts, ClientConfiguration.DefaultHttpTimeoutSeconds)
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="ResourceServerService" /> class.
		/// </summary>
		/// <param name="connectionInfo">
		///     The Relativity REST API connection information.
		/// </param>
		/// <param name="log">
		///     The log instance to write logs to whenever transfer-client events occur.
		/// </param>
		/// <param name="maxRetryAttempts">
		///     The number of total attempts to retry the REST API request before permanently failing.
		/// </param>
		/// <param name="timeoutSeconds">
		///     The timeout in seconds before considering the REST API request a hanging failure.
		/// </param>
		public ResourceServerService(RelativityConnectionInfo connectionInfo, ITransferLog log, int maxRetryAttempts, double timeoutSeconds)
			: base(connectionInfo, log, maxRetryAttempts, timeoutSeconds)
		{
			// These checks run only after the base constructor has already been handed the same
			// arguments.
			if (connectionInfo == null)
			{
				throw new ArgumentNullException(nameof(connectionInfo));
			}

			if (log == null)
			{
				throw new ArgumentNullException(nameof(log));
			}

			this.connectionInfo = connectionInfo;
			this.transferLog = log;
			// Every RestClient and CredentialService created by the query methods reads these two
			// values, so they set the retry and timeout behaviour for the whole service.
			this.MaxRetryAttempts = maxRetryAttempts;
			this.TimeoutSeconds = timeoutSeconds;
		}

		// First part of this source file contains internal methods
		// in the second part are public API methods

		internal static FileShareResourceServer CreateFileShareResourceServer(FileShareResourceServerDto dto, bool cloudInstance)
		{
			// A DTO with no ServerType still yields a non-null ResourceServerType, with ArtifactId
			// 0 and a null Name. The dto itself must not be null.
			return new FileShareResourceServer
			{
				ArtifactId = dto.ArtifactId,
				CloudInstance = cloudInstance,
				Name = dto.Name,
				ResourceServerType = new ResourceServerType
				{
					ArtifactId = dto.ServerType?.ArtifactId ?? 0,
					Name = dto.ServerType?.Name
				},
				UncPath = dto.UncPath
			};
		}

		private static ResourceServer CreateResourceServer(ResourceServerDto dto, bool cloudInstance)
		{
			// The object initializer goes through the parameterless constructor, so an artifact id
			// below 1 or an empty name is not rejected the way the validating constructor would
			// reject it. ResourcePool stays null.
			return new ResourceServer
			{
				ArtifactId = dto.ArtifactId,
				CloudInstance = cloudInstance,
				Name = dto.Name,
				ResourceServerType = new ResourceServerType
				{
					ArtifactId = dto.ServerType?.ArtifactId ?? 0,
					Name = dto.ServerType?.Name
				}
			};
		}

		public Task<IEnumerable<FileShareResourceServer>> GetFileShareResourceServersAsync(CancellationToken token)
		{
			// The cast picks the string overload, because a bare null would be ambiguous between
			// the string and IEnumerable overloads.
			return this.GetFileShareResourceServersAsync((string)null, token);
		}

		public Task<IEnumerable<FileShareResourceServer>> GetFileShareResourceServersAsync(IEnumerable<ResourceServer> resourceServers, CancellationToken token)
		{
			if (resourceServers == null)
			{
				throw new ArgumentNullException(nameof(resourceServers));
			}

			// The input is materialized once, so a lazily evaluated sequence is enumerated only a
			// single time.
			List<ResourceServer> resourceServerList = resourceServers.ToList();
			List<int> resourceServerIds = resourceServerList.Select(x => x.ArtifactId).ToList();

			// An empty input returns an already completed task with an empty sequence, and no HTTP
			// request is made.
			if (resourceServerIds.Count == 0)
			{
				return Task.FromResult(Enumerable.Empty<FileShareResourceServer>());
			}

			// Servers with ids 5 and 12 produce "('ArtifactID' IN [5,12])". The invariant culture
			// keeps the integers in plain digits.
			string condition = string.Format(CultureInfo.InvariantCulture, "('ArtifactID' IN [{0}])", string.Join(",", resourceServerIds));

			return this.GetFileShareResourceServersAsync(condition, token);
		}

		public async Task<IEnumerable<FileShareResourceServer>> GetFileShareResourceServersAsync(string condition, CancellationToken token)
		{
			this.transferLog.LogDebug("Preparing to retrieve all file share resource servers that match the '{Condition}' query condition from the '{Host}' Relativity server.", condition, this.connectionInfo.Host);

			var httpConnection = new HttpConnectionInfo(this.connectionInfo);
			var client = new RestClient(httpConnection, this.transferLog, this.TimeoutSeconds, this.MaxRetryAttempts);

			var queryDto = new QueryDto { Query = { Condition = condition } };
			string json = SerializationHelper.SerializeToJson(queryDto);
			// The wait before retry n is 2^n seconds, so the third retry waits 8 seconds. Each
			// retry is logged with its wait, the third lambda names the operation, and the fourth
			// builds the host-specific failure message.
			QueryResultSetDto<FileShareResourceServerDto> resourceServerResults = await client.RequestPostAsync<QueryResultSetDto<FileShareResourceServerDto>>(
					"/relativity.rest/api/Relativity.Services.ResourceServer.IResourceServerModule/File%20Share%20Resource%20Server%20Manager/QueryAsync",
					json,
					retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)), // allows for waits of 2, 4, 8, 16, 32
					(exception, timespan, context) =>
					{
						this.transferLog.LogError(exception, "Retry - {Timespan} - Failed to retrieve all file share resource server information.", timespan);
					},
					_ => "query file share resource servers by condition",
					result => string.Format(CultureInfo.CurrentCulture, CoreStrings.FileShareResourceServerHttpPostExceptionMessage, this.connectionInfo.Host),
					token)
				.ConfigureAwait(continueOnCapturedContext: false);

			// A response that parsed but reports failure is turned into a TransferException, and
			// nothing is mapped.
			if (!resourceServerResults.Success)
			{
				throw new TransferException(resourceServerResults.CreateExceptionMessage());
			}

			// The flag is fetched once per call, after the query succeeds, and copied onto every
			// mapped server.
			bool cloudInstance = await this.GetIsRelativityOneInstanceAsync(token).ConfigureAwait(false);

			var fileShareResourceServers = resourceServerResults.Results.Select(x => CreateFileShareResourceServer(x.Artifact, cloudInstance)).ToList();

			this.transferLog.LogDebug("Successfully retrieved {FileShareResourceServerCount} resource servers that matched the '{Condition}' query condition from the '{Host}' Relativity server.", fileShareResourceServers.Count, condition, this.connectionInfo.Host);

			// One credential service serves the whole loop and uses the same retry and timeout
			// settings as the query.
			var credentialService = new CredentialService(this.connectionInfo, this.transferLog, this.MaxRetryAttempts, this.TimeoutSeconds);

			foreach (FileShareResourceServer fileShareResourceServer in fileShareResourceServers)
			{
				// Credentials are requested sequentially, one awaited call per server, so N
				// servers mean N more requests. An exception from any of them propagates and the
				// whole call fails.
				fileShareResourceServer.AsperaCredentials = await credentialService.GetResourceServerAsperaCredentialsAsync(fileShareResourceServer.ArtifactId, token).ConfigureAwait(continueOnCapturedContext: false);
			}

			return fileShareResourceServers;
		}

		public Task<IEnumerable<ResourceServer>> GetResourceServersAsync(CancellationToken token)
		{
			return this.GetResourceServersAsync(null, token);
		}

		public async Task<IEnumerable<ResourceServer>> GetResourceServersAsync(string condition, CancellationToken token)
		{
			this.transferLog.LogDebug("Preparing to retrieve all resource servers that match the '{Condition}' query condition from the '{Host}' Relativity server.", condition, this.connectionInfo.Host);

			var httpConnection = new HttpConnectionInfo(this.connectionInfo);
			var client = new RestClient(httpConnection, this.transferLog, this.TimeoutSeconds, this.MaxRetryAttempts);

			var queryDto = new QueryDto { Query = { Condition = condition } };
			string json = SerializationHelper.SerializeToJson(queryDto);
			QueryResultSetDto<ResourceServerDto> resourceServerResults = await client.RequestPostAsync<QueryResultSetDto<ResourceServerDto>>(
					"/relativity.rest/api/Relativity.Services.ResourceServer.IResourceServerModule/Resource%20Server%20Manager/QueryAsync",
					json,
					retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)), // allows for waits of 2, 4, 8, 16, 32
					(exception, timespan, context) =>
					{
						this.transferLog.LogError(exception, "Retry - {Timespan} - Failed to retrieve all resource server information.", timespan);
					},
					_ => "query resource servers by condition",
					result => string.Format(CultureInfo.CurrentCulture, CoreStrings.ResourceServerHttpPostExceptionMessage, this.connectionInfo.Host),
					token)
				.ConfigureAwait(continueOnCapturedContext: false);

			if (!resourceServerResults.Success)
			{
				throw new TransferException(resourceServerResults.CreateExceptionMessage());
			}

			bool cloudInstance = await this.GetIsRelativityOneInstanceAsync(token).ConfigureAwait(false);

			// The list is built here so that the Count() in the log line below does not run the
			// mapping a second time.
			IEnumerable<ResourceServer> resourceServers = resourceServerResults.Results.Select(x => CreateResourceServer(x.Artifact, cloudInstance)).ToList();
			
			this.transferLog.LogDebug("Successfully retrieved {ResourceServerCount} resource servers that matched the '{Condition}' query condition from the '{Host}' Relativity server.", resourceServers.Count(), condition, this.connectionInfo.Host);

			return resourceServers;
		}

		public async Task<IEnumerable<SqlResourceServer>> GetSqlResourceServersAsync(string condition, CancellationToken token)
		{
			// GetResourceServersAsync already computes the cloud flag for these servers. This
			// method asks for it again and uses the second answer on the SqlResourceServer
			// objects.
			IEnumerable<ResourceServer> results = await this.GetResourceServersAsync(condition, token).ConfigureAwait(false);

			bool cloudInstance = await this.GetIsRelativityOneInstanceAsync(token).ConfigureAwait(false);

			// Only the four SQL type names pass, compared case-insensitively, so "sqlprimary"
			// matches as well. BcpPath and Version are left null, and the ResourceServerType
			// instance is shared with the queried ResourceServer rather than copied.
			List<SqlResourceServer> sqlResourceServers = results.Where(x => x.ResourceServerType != null &&
																			(string.Compare(x.ResourceServerType.Name, "SqlDistributed", StringComparison.OrdinalIgnoreCase) == 0 ||
																			 string.Compare(x.ResourceServerType.Name, "SQL - Distributed", StringComparison.OrdinalIgnoreCase) == 0 ||
																			 string.Compare(x.ResourceServerType.Name, "SqlPrimary", StringComparison.OrdinalIgnoreCase) == 0 ||
																			 string.Compare(x.ResourceServerType.Name, "SQL - Primary", StringComparison.OrdinalIgnoreCase) == 0))
										   .Select(x => new SqlResourceServer
										   {
											   ArtifactId = x.ArtifactId, BcpPath = null, CloudInstance = cloudInstance, Name = x.Name, ResourceServerType =
																							  x.ResourceServerType, Version = null
										   }).ToList();

			var credentialService = new CredentialService(this.connectionInfo, this.transferLog, this.MaxRetryAttempts, this.TimeoutSeconds);

			// The old names are normalized to the new ones: "SQLPRIMARY" becomes "SQL - Primary"
			// and "SqlDistributed" becomes "SQL - Distributed". Names already in the new form are
			// left unchanged.
			foreach (var sqlResourceServer in sqlResourceServers)
			{
				// This is here to retain backwards compatibility as this resource server type was renamed.
				if (string.Compare(sqlResourceServer.ResourceServerType.Name, "SqlPrimary", StringComparison.OrdinalIgnoreCase) == 0)
				{
					sqlResourceServer.ResourceServerType.Name = "SQL - Primary";
				}
				else if (string.Compare(sqlResourceServer.ResourceServerType.Name, "SqlDistributed", StringComparison.OrdinalIgnoreCase) == 0)
				{
					sqlResourceServer.ResourceServerType.Name = "SQL - Distributed";
				}

				// Each SQL server's credentials are fetched sequentially, in the same way as for
				// file shares.
				sqlResourceServer.AsperaCredentials = await credentialService.GetResourceServerAsperaCredentialsAsync(sqlResourceServer.ArtifactId, token).ConfigureAwait(continueOnCapturedContext: false);
			}

			// The returned list keeps the order in which the query returned the servers.
			return sqlResourceServers;
		}
	}
}
