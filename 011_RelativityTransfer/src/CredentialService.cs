using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents a <see cref="ICredentialService"/> that is responsible for retrieving <see cref="Credential"/> instances.
	/// </summary>
	internal class CredentialService : RestServiceBase, ICredentialService
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CredentialService"/> class.
		/// </summary>
		/// <param name="connectionInfo">A Relativity instance connection information.</param>
		///  <inheritdoc cref="RestServiceBase(RelativityConnectionInfo)"/>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
			Justification = "This object is properly disposed.")]
		public CredentialService(RelativityConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CredentialService"/> class.
		/// </summary>
		/// <param name="connectionInfo">A Relativity instance connection information.</param>
		/// <param name="log">A <see cref="ITransferLog" /> instance that is ability to write request and responses to a log file or service.</param>
		/// <inheritdoc cref="RestServiceBase(RelativityConnectionInfo, ITransferLog)"/>
		public CredentialService(RelativityConnectionInfo connectionInfo, ITransferLog log)
			: base(connectionInfo, log)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CredentialService"/> class.
		/// </summary>
		/// <param name="connectionInfo">A Relativity instance connection information.</param>
		/// <param name="log">A <see cref="ITransferLog" /> instance that is ability to write request and responses to a log file or service.</param>
		/// <param name="maxRetryAttempts">The maximum number of retry attempts. Default is 3.</param>
		/// <param name="timeoutSeconds">The maximum number of time in seconds to wait before aborting requests. Default is 100.</param>
		/// <inheritdoc cref="RestServiceBase(RelativityConnectionInfo, ITransferLog, int, double)"/>.
		public CredentialService(RelativityConnectionInfo connectionInfo, ITransferLog log, int maxRetryAttempts, double timeoutSeconds)
			: base(connectionInfo, log, maxRetryAttempts, timeoutSeconds)
		{
		}

		/// <summary>
		/// Asynchronously gets the Relativity credentials registered in the target Relativity instance.
		/// </summary>
		/// <param name="token">The cancellation token.</param>
		/// <returns>The Relativity <see cref="Credential"/> instances.</returns>
		public Task<IEnumerable<Credential>> GetCredentialsAsync(CancellationToken token)
		{
			// A null condition is passed through so the query is built without a filter and cached
			// under its own key.
			return GetCredentialsAsync(null, token);
		}

		/// <summary>
		/// Asynchronously gets the Relativity credentials registered in the target Relativity instance.
		/// </summary>
		/// <param name="condition">The search condition or criteria.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>The Relativity <see cref="Credential"/> instances.</returns>
		/// <exception cref="TransferException">
		/// A Transfer exception occurred when the credential query is not successful.
		/// </exception>
		public async Task<IEnumerable<Credential>> GetCredentialsAsync(string condition, CancellationToken token)
		{
			using (MemoryCacheRepository cacheRepository = new MemoryCacheRepository(TransferCache.Default))
			{
				// The key combines the host with the condition, so a null condition and each
				// distinct filter are cached separately per Relativity instance.
				string cacheKey = CoreMemoryCacheKeys.CreateCredentialKey(ConnectionInfo.Host, condition);
				List<Credential> items = cacheRepository.SelectByKey<List<Credential>>(cacheKey);

				if (items == null)
				{
					Log.LogDebug("Preparing to retrieve all credentials that match the '{Condition}' query condition from the '{Host}' Relativity instance.",
						condition, ConnectionInfo.Host);

					var restClient = new RestClient(new HttpConnectionInfo(ConnectionInfo), Log, TimeoutSeconds, MaxRetryAttempts);

					string jsonObject = SerializationHelper.SerializeToJson(Dto.QueryDto.CreateQuery(condition));

					// Each retry waits 2^n seconds, so with three retries the waits are 2, 4 and 8
					// seconds, 14 seconds in all before the last failure surfaces.
					Dto.QueryResultSetDto<Dto.CredentialDto> result =
						await restClient.RequestPostAsync<Dto.QueryResultSetDto<Dto.CredentialDto>>(
							"/relativity.rest/api/Relativity.Services.Credential.ICredentialModule/CredentialManager/QueryAsync",
							jsonObject,
							retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
							(exception, timespan, context) =>
							{
								Log.LogError(exception,
									"Retry - {Timespan} - Failed to retrieve the credentials information from the '{Host}' Relativity instance.",
									timespan, ConnectionInfo.Host);
							},
							code => "query credentials",
							code =>
								string.Format(CultureInfo.CurrentCulture, CoreStrings.CredentialHttpPostExceptionMessage,
									ConnectionInfo.Host),
							token)
							.ConfigureAwait(false);

					// A response that arrives but reports failure is not retried here; it is
					// turned straight into a TransferException and nothing is cached.
					if (!result.Success)
					{
						throw new TransferException(result.CreateExceptionMessage());
					}

					// One credential without a credential type makes CreateCredential throw, which
					// fails the whole query, and nothing is cached for this key.
					items = result.Results.Select(x => CreateCredential(x.Artifact)).ToList();

					Log.LogDebug(
						"Successfully retrieved {CredentialCount} credentials that matched the '{Condition}' query condition from the '{Host}' Relativity instance.",
						items.Count, condition, ConnectionInfo.Host);
				}

				// The list is upserted on a cache hit as well as after a fetch, so reading a
				// cached entry stores it again under the same key.
				cacheRepository.Upsert(cacheKey, items);

				return items;
			}
		}

		/// <summary>
		/// Asynchronously gets the Aspera transfer and node credentials from the target resource server.
		/// </summary>
		/// <param name="resourceServerArtifactId">The resource server artifact identifier.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>The Aspera transfer and node credentials from the target resource server.</returns>
		public async Task<AsperaCredentials> GetResourceServerAsperaCredentialsAsync(int resourceServerArtifactId, CancellationToken token)
		{
			// Artifact identifiers start at 1, so zero and negative values are rejected before any
			// request is sent.
			if (resourceServerArtifactId <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(resourceServerArtifactId));
			}

			// The instance check runs before the cache lookup, so every call pays for it even when
			// the credentials are already cached.
			bool isRelativityOne = await GetIsRelativityOneInstanceAsync(token).ConfigureAwait(false);

			if (!isRelativityOne)
			{
				// resource server was introduced in RelativityOne.
				return null;
			}

			using (MemoryCacheRepository cacheRepository = new MemoryCacheRepository(TransferCache.Default))
			{
				string cacheKey = CoreMemoryCacheKeys.CreateResourceServerAsperaCredentialsKey(ConnectionInfo.Host, resourceServerArtifactId);
				AsperaCredentials credentials = cacheRepository.SelectByKey<AsperaCredentials>(cacheKey);

				if (credentials == null)
				{
					try
					{
						Log.LogDebug(
							"Preparing to retrieve the '{ResourceServiceArtifactId}' resource server Aspera credentials from the '{Host}' Relativity server.",
							resourceServerArtifactId, ConnectionInfo.Host);

						var restClient = new RestClient(new HttpConnectionInfo(ConnectionInfo), Log, TimeoutSeconds, MaxRetryAttempts);

						string jsonObject = SerializationHelper.SerializeToJson(new { resourceServerId = resourceServerArtifactId });

						Dto.AsperaCredentialsDto result = await restClient
							.RequestPostAsync<Dto.AsperaCredentialsDto>("/relativity.rest/api/Relativity.Services.ResourceServer.IResourceServerModule/Resource%20Server%20Manager/RetrieveAsperaCredentialsAsync",
								jsonObject,
								retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
								(exception, timespan, context) =>
								{
									Log.LogError(exception,
										"Retry - {Timespan} - Failed to retrieve the resource server Aspera credentials.",
										timespan);
								},
								code => "query resource server Aspera credentials",
								code =>
									string.Format(CultureInfo.CurrentCulture, CoreStrings.RetrieveAsperaCredentialsHttpPostExceptionMessage,
										resourceServerArtifactId, ConnectionInfo.Host),
								token)
							.ConfigureAwait(false);

						// A null response body yields null credentials, which are then neither
						// cached nor distinguished from a failed request.
						credentials = result == null ? null : CreateAsperaCredentials(result);

						Log.LogDebug("Successfully retrieved the '{ArtifactId}' resource server Aspera credentials from the '{Host}' Relativity server",
							resourceServerArtifactId, ConnectionInfo.Host);
					}
					catch (Exception ex)
					{
						// Only fatal exceptions propagate; every other failure, including those
						// from the retry handler and from a missing credential type, becomes a
						// logged warning and a null result.
						if (ExceptionHelper.IsFatalException(ex))
						{
							throw;
						}

						// we can't be for certain that the resource server endpoint is specific to RelativityOne, so we log the exception
						// and return null (typically occurs when not RelativityOne).
						Log.LogWarning(ex,
							"Failed to retrieve the Aspera transfer and node credentials from the resource server and suggests an unsupported version of Relativity.");
						credentials = null;
					}
				}

				// A null result is never cached, so a failed or empty lookup is attempted again on
				// the next call instead of being remembered.
				if (credentials != null)
				{
					cacheRepository.Upsert(cacheKey, credentials);
				}

				return credentials;
			}
		}

		/// <summary>
		/// Creates an <see cref="AsperaCredentials"/> instance with the specified DTO.
		/// </summary>
		/// <param name="dto">The <see cref="Dto.AsperaCredentialsDto"/> instance used to create an <see cref="AsperaCredentials"/> instance.</param>
		/// <returns>An <see cref="AsperaCredentials"/> instance.</returns>
		private static AsperaCredentials CreateAsperaCredentials(Dto.AsperaCredentialsDto dto)
		{
			// Either the transfer or the node credential may be absent, and each is left null
			// independently rather than failing the whole result.
			if (dto == null)
			{
				throw new ArgumentNullException(nameof(dto));
			}

			AsperaCredential transfer = null;

			if (dto.TransferCredential != null)
			{
				transfer = new AsperaCredential(CreateCredential(dto.TransferCredential));
			}

			AsperaCredential node = null;

			if (dto.NodeCredential != null)
			{
				node = new AsperaCredential(CreateCredential(dto.NodeCredential));
			}

			return new AsperaCredentials(transfer, node);
		}

		/// <summary>
		/// Creates an <see cref="Credential"/> instance with the specified DTO.
		/// </summary>
		/// <param name="dto">The <see cref="Dto.CredentialDto"/> instance used to create an <see cref="Credential"/> instance.</param>
		/// <returns>An <see cref="Credential"/> instance.</returns>
		private static Credential CreateCredential(Dto.CredentialDto dto)
		{
			// A credential without a type cannot be mapped, so it raises a TransferException built
			// from the artifact id and name instead of returning a partial credential.
			if (dto.CredentialType != null)
			{
				return new Credential(dto.ArtifactId, dto.Name, dto.CredentialType.Name, dto.SecretValues);
			}

			throw new TransferException(
				string.Format(CultureInfo.CurrentCulture, CoreStrings.CredentialTypeExceptionMessage, dto.ArtifactId, dto.Name), true);
		}
	}
}
