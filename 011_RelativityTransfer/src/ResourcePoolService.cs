using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using global::Relativity.Transfer.Dto;
using global::Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents an object that used to access resource service information from the Relativity server using the developer REST API.
	/// </summary>
	internal class ResourcePoolService : IResourcePoolService
	{
		#region Fields

		/// <summary>
		/// Represents the connection information used to create a HTTP client connection to the Relativity server for accessing resource information.
		/// </summary>
		private readonly RelativityConnectionInfo connectionInfo;

		/// <summary>
		/// Represents the log interface used for transfer object queries.
		/// </summary>
		private readonly ITransferLog transferLog;

		#endregion //Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ResourcePoolService"/> class.
		/// </summary>
		/// <param name="connectionInfo">
		/// The object that contains the base URL and credential information used to establish a REST API connection to a Relativity instance.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="connectionInfo"/> is <c>null</c>.
		/// </exception>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "This object is properly disposed.")]
		public ResourcePoolService(RelativityConnectionInfo connectionInfo)
			: this(connectionInfo, new NullTransferLog())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ResourcePoolService"/> class.
		/// </summary>
		/// <param name="connectionInfo">
		/// The object that contains the base URL and credential information used to establish a REST API connection to a Relativity instance.
		/// </param>
		/// <param name="log">
		/// The object that is responsible for capturing log messages.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="connectionInfo"/> is <c>null</c> or <paramref name="log"/> is <c>null</c>.
		/// </exception>
		public ResourcePoolService(RelativityConnectionInfo connectionInfo, ITransferLog log)
			: this(connectionInfo, log, ClientConfiguration.DefaultMaxHttpRetryAttempts, ClientConfiguration.DefaultHttpTimeoutSeconds)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ResourcePoolService"/> class.
		/// </summary>
		/// <param name="connectionInfo">
		/// The object that contains the base URL and credential information used to establish a HTTP connection to a Relativity instance.
		/// </param>
		/// <param name="log">
		/// The object that is responsible for capturing log messages.
		/// </param>
		/// <param name="maxRetryAttempts">
		/// The maximum number of retries that will be attempted after an HTTP error.
		/// </param>
		/// <param name="timeoutSeconds">
		/// The number of seconds before the client aborts the request.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="connectionInfo"/> is <c>null</c> or <paramref name="log"/> is <c>null</c>.
		/// </exception>
		public ResourcePoolService(RelativityConnectionInfo connectionInfo, ITransferLog log, int maxRetryAttempts, double timeoutSeconds)
		{
			// Both checks run before any field is set, so a failed construction never leaves a
			// half-initialized service behind.
			if (connectionInfo == null)
			{
				throw new ArgumentNullException(nameof(connectionInfo));
			}

			if (log == null)
			{
				throw new ArgumentNullException(nameof(log));
			}

			this.connectionInfo = connectionInfo;
			transferLog = log;
			// The retry count and timeout are only stored here; each query reads the current
			// property values when it builds its client, so changing them later affects the next
			// request.
			MaxRetryAttempts = maxRetryAttempts;
			TimeoutSeconds = timeoutSeconds;
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// Gets the Relativity connection information used to access the Relativity server web services.
		/// </summary>
		public RelativityConnectionInfo ConnectionInfo => connectionInfo;

		/// <summary>
		/// Gets or sets the maximum number of retries that will be attempted after an HTTP error.
		/// </summary>
		/// <returns>
		/// The maximum number of retries.
		/// </returns>
		public int MaxRetryAttempts { get; set; }

		/// <summary>
		/// Gets or sets the number of seconds before the client aborts the request.
		/// </summary>
		/// <returns>
		/// The maximum number of seconds.
		/// </returns>
		public double TimeoutSeconds { get; set; }

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns a collection of <see cref="ResourcePool"/> objects.
		/// </summary>
		/// <param name="token">
		/// The object that receives cancellation notification for the current asynchronous operation.
		/// </param>
		/// <returns>
		/// A collection of resource pools.
		/// </returns>
		public Task<IEnumerable<ResourcePool>> GetResourcePoolsAsync(CancellationToken token) => GetResourcePoolsAsync(null, token);

		/// <summary>
		/// Returns a <see cref="ResourcePool"/> object that contains information about the specified resource pool.
		/// </summary>
		/// <param name="name">
		/// The name of the <see cref="ResourcePool"/>.
		/// </param>
		/// <param name="token">
		/// The object that receives cancellation notification for the current asynchronous operation.
		/// </param>
		/// <returns>
		/// The resource pool; otherwise, <see langword="null"/> when no resource pool matches the name.
		/// </returns>
		public async Task<ResourcePool> GetResourcePoolAsync(string name, CancellationToken token)
		{
			// The name is placed inside single quotes without escaping, so a name that itself
			// contains a quote changes the condition text sent to the server.
			var results = await GetResourcePoolsAsync($"'Name' == '{name}'", token).ConfigureAwait(false);
			// Only the first match is returned; when several pools share the name, the rest are
			// dropped, and an empty result gives null.
			return results.FirstOrDefault();
		}

		/// <summary>
		/// Returns a collection of <see cref="ResourcePool"/> objects.
		/// </summary>
		/// <param name="condition">
		/// The query filer in the form of an SQL condition to refine the query results; otherwise, <c>null</c> to query all the resources pools.
		/// </param>
		/// <param name="token">
		/// The object that receives cancellation notification for the current asynchronous operation.
		/// </param>
		/// <returns>
		/// A collection of resource pools.
		/// </returns>
		public async Task<IEnumerable<ResourcePool>> GetResourcePoolsAsync(string condition, CancellationToken token)
		{
			transferLog.LogDebug("Preparing to retrieve all resource pools that match the '{Condition}' query condition from the '{Host}' Relativity server.", condition, connectionInfo.Host);

			// A new client is built for every call, so the timeout and retry settings are read
			// fresh each time and no connection state is kept between queries.
			var client = new RestClient(new HttpConnectionInfo(connectionInfo), transferLog, TimeoutSeconds, MaxRetryAttempts);
			// A null condition is still sent as part of the query object; the server decides what
			// an empty condition returns.
			var postData = new QueryDto { Query = { Condition = condition } };
			var json = SerializationHelper.SerializeToJson(postData);
			const string relativeUri = "/relativity.rest/api/Relativity.Services.ResourcePool.IResourcePoolModule/Resource%20Pool%20Service/QueryAsync";
			var resultSet = await client.RequestPostAsync<QueryResultSetDto<ResourcePoolDto>>(
				relativeUri,
				json,
				retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
				(exception, timespan, context) => transferLog.LogError(exception, "Retry - {Timespan} - Failed to retrieve all resource pools from the '{Host}' Relativity server.", timespan, connectionInfo.Host),
				code => "query resource pools by condition",
				code => string.Format(CultureInfo.CurrentCulture, CoreStrings.ResourcePoolHttpPostExceptionMessage, connectionInfo.Host),
				token).ConfigureAwait(false);
			// A response that arrives but reports failure is not retried; it becomes a
			// TransferException carrying the server's message.
			if (!resultSet.Success)
			{
				throw new TransferException(resultSet.CreateExceptionMessage());
			}

			// The list is built here so the count logged below and the collection returned are the
			// same single enumeration.
			var results = resultSet.Results.Select(x => CreateResourcePool(x.Artifact)).ToList();
			transferLog.LogDebug("Successfully retrieved {ResourcePoolCount} resource pools that matched the '{Condition}' query condition from the '{Host}' Relativity server.", results.Count, condition, connectionInfo.Host);
			return results;
		}

		/// <summary>
		/// Returns a collection of <see cref="ResourceServer"/> objects.
		/// </summary>
		/// <param name="pool">
		/// The resource pool relativity object to query.
		/// </param>
		/// <param name="token">
		/// The object that receives cancellation notification for the current asynchronous operation.
		/// </param>
		/// <returns>
		/// A collection of resource servers.
		/// </returns>
		public Task<IEnumerable<ResourceServer>> GetResourceServersAsync(ResourcePool pool, CancellationToken token)
		{
			if (pool == null)
			{
				throw new ArgumentNullException(nameof(pool));
			}

			return GetResourceServersAsync(pool, null, token);
		}

		/// <summary>
		/// Asynchronously retrieves a list of <see cref="ResourceServer"/> objects from the Relativity server API.
		/// </summary>
		/// <param name="pool">
		/// The resource pool relativity object to query.
		/// </param>
		/// <param name="condition">
		/// The query filer in the form of an SQL condition to refine the query results; otherwise, <c>null</c> to query all the resources servers.
		/// </param>
		/// <param name="token">
		/// The object that receives cancellation notification for the current asynchronous operation.
		/// </param>
		/// <returns>
		/// A collection of resource servers from the Relativity server or an empty collection when no resource servers were found.
		/// </returns>
		public async Task<IEnumerable<ResourceServer>> GetResourceServersAsync(ResourcePool pool, string condition, CancellationToken token)
		{
			if (pool == null)
			{
				throw new ArgumentNullException(nameof(pool));
			}

			transferLog.LogDebug("Preparing to retrieve the all resource servers within the '{ResourcePool}' from the '{Host}' Relativity server.", pool.Name, connectionInfo.Host);

			var client = new RestClient(new HttpConnectionInfo(connectionInfo), transferLog, TimeoutSeconds, MaxRetryAttempts);
			// The anonymous type gives the JSON body the shape the server endpoint expects, with a
			// nested resource pool that carries only its artifact id.
			var postData = new { resourcepool = new { ArtifactId = pool.ArtifactId } };
			var json = SerializationHelper.SerializeToJson(postData);
			const string relativeUri = "/relativity.rest/api/Relativity.Services.ResourcePool.IResourcePoolModule/Resource%20Pool%20Service/RetrieveResourceServersAsync";
			var resourceServers = await client.RequestPostAsync<List<ResourceServerDto>>(
				relativeUri,
				json,
				retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
				(exception, timespan, context) => transferLog.LogError(exception, "Retry - {Timespan} - Failed to retrieve all resource server information from the '{Host}' Relativity server.", timespan, connectionInfo.Host),
				code => "query resource servers by resource pool and condition",
				code => string.Format(CultureInfo.CurrentCulture, CoreStrings.ResourceServerHttpPostExceptionMessage, connectionInfo.Host),
				token).ConfigureAwait(false);

			// Every server gets the caller's pool object, not a copy, so all of them share that
			// one instance.
			var items = new List<ResourceServer>();
			foreach (var item in resourceServers)
			{
				items.Add(CreateResourceServer(pool, item));
			}

			// A condition keeps only the pool's servers that the resource server query returns for it.
			if (condition != null)
			{
				var matching = await new ResourceServerService(connectionInfo, transferLog, MaxRetryAttempts, TimeoutSeconds).GetResourceServersAsync(condition, token).ConfigureAwait(false);
				items.RemoveAll(x => matching.All(m => m.ArtifactId != x.ArtifactId));
			}

			transferLog.LogDebug("Successfully retrieved {ResourcePoolCount} within the '{ResourcePool}' from the '{Host}' Relativity server.", items.Count, pool.Name, connectionInfo.Host);

			return items;
		}

		/// <summary>
		/// Returns a new instance of the resource pool relativity object from the specified data transfer object.
		/// </summary>
		/// <param name="dto">
		/// The object that contains the resource pool's information.
		/// </param>
		/// <returns>
		/// The resource pool relativity object.
		/// </returns>
		private static ResourcePool CreateResourcePool(ResourcePoolDto dto) => new ResourcePool
		{
			ArtifactId = dto.ArtifactId,
			Name = dto.Name
		};

		/// <summary>
		/// Returns a new instance of the resource server relativity object from the specified data transfer object.
		/// </summary>
		/// <param name="pool">
		/// The resource pool information.
		/// </param>
		/// <param name="dto">
		/// The object that contains the resource server's information.
		/// </param>
		/// <returns>
		/// The resource  server relativity object.
		/// </returns>
		private static ResourceServer CreateResourceServer(ResourcePool pool, ResourceServerDto dto) => new ResourceServer
		{
			ArtifactId = dto.ArtifactId,
			Name = dto.Name,
			ResourcePool = pool,
			ResourceServerType = new ResourceServerType
			{
				ArtifactId = dto.ServerType?.ArtifactId ?? 0,
				Name = dto.ServerType?.Name
			}
		};

		#endregion //Methods
	}
}
