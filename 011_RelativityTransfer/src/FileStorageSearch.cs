namespace Relativity.Transfer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Relativity.Transfer.Dto;
    using Relativity.Transfer.Resources;

    /// <summary>
    /// Performs file storage locations searches.
    /// </summary>
    internal class FileStorageSearch : IFileStorageSearch
    {
        /// <summary>
        /// Represents the transfer log.
        /// </summary>
        private readonly ITransferLog transferLog;

        /// <summary>
        /// Represents the service factory.
        /// </summary>
        private readonly IServiceFactory serviceFactory;

        /// <summary>
        /// Represents the default cache expiration in seconds for 5 minutes.
        /// </summary>
        private const int DefaultCacheExpirationInSeconds = 300;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileStorageSearch"/> class.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "This object is properly disposed.")]
        public FileStorageSearch(RelativityConnectionInfo connectionInfo)
            : this(connectionInfo, new NullTransferLog())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileStorageSearch"/> class.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="log">The log to pipe the events to.</param>
        public FileStorageSearch(RelativityConnectionInfo connectionInfo, ITransferLog log)
            : this(connectionInfo, new ServiceFactory(connectionInfo, log), log, ClientConfiguration.DefaultMaxHttpRetryAttempts, ClientConfiguration.DefaultHttpTimeoutSeconds)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileStorageSearch"/> class.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="log">The log to pipe the events to.</param>
        /// <param name="maxRetryAttempts">The maximum number of retries.</param>
        /// <param name="timeoutSeconds">The timeout for HTTP requests.</param>
        internal FileStorageSearch(
            RelativityConnectionInfo connectionInfo,
            ITransferLog log,
            int maxRetryAttempts,
            double timeoutSeconds)
            : this(connectionInfo, new ServiceFactory(connectionInfo, log, maxRetryAttempts, timeoutSeconds), log, maxRetryAttempts, timeoutSeconds)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileStorageSearch"/> class.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="serviceFactory">The service factory.</param>
        /// <param name="log">The log to pipe the events to.</param>
        internal FileStorageSearch(RelativityConnectionInfo connectionInfo, IServiceFactory serviceFactory, ITransferLog log)
            : this(connectionInfo, serviceFactory, log, ClientConfiguration.DefaultMaxHttpRetryAttempts, ClientConfiguration.DefaultHttpTimeoutSeconds)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileStorageSearch"/> class.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="serviceFactory">The service factory.</param>
        /// <param name="log">The transfer log.</param>
        /// <param name="maxRetryAttempts">The maximum retry attempts.</param>
        /// <param name="timeoutSeconds">The timeouts in seconds.</param>
        internal FileStorageSearch(
            RelativityConnectionInfo connectionInfo,
            IServiceFactory serviceFactory,
            ITransferLog log,
            int maxRetryAttempts,
            double timeoutSeconds)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException(nameof(connectionInfo));
            }

            if (serviceFactory == null)
            {
                throw new ArgumentNullException(nameof(serviceFactory));
            }

            if (log == null)
            {
                throw new ArgumentNullException(nameof(log));
            }

            this.serviceFactory = serviceFactory;
            this.transferLog = log;
            this.ConnectionInfo = connectionInfo;
            // These values are only stored on the object. Retries and timeouts take effect through
            // the ServiceFactory built by the chaining constructors, so changing the properties
            // later does not change that factory.
            this.MaxRetryAttempts = maxRetryAttempts;
            this.TimeoutSeconds = timeoutSeconds;
        }

        /// <summary>
        /// Gets the Relativity connection information.
        /// </summary>
        public RelativityConnectionInfo ConnectionInfo { get; }

        /// <summary>
        /// Gets or sets the maximum number of retries.
        /// </summary>
        public int MaxRetryAttempts { get; set; }

        /// <summary>
        /// Gets or sets the HTTP client timeout in seconds.
        /// </summary>
        public double TimeoutSeconds { get; set; }

        /// <summary>
        /// Asynchronously searches for the file share path the current user has access to in the workspace context.
        /// </summary>
        /// <returns>The task containing the results.</returns>
        /// <exception cref="Exception">Thrown when an error occurred performing the file storage search.</exception>
        public Task<FileStorageSearchResults> SearchAsync()
        {
            return SearchAsync(CancellationToken.None);
        }

        /// <summary>
        /// Asynchronously searches for the file share path the current user has access to in the workspace context.
        /// </summary>
        /// <param name="token">The token used to cancel the current operation.</param>
        /// <returns>The task containing the results.</returns>
        /// <exception cref="Exception">Thrown when an error occurred performing the file storage search.</exception>
        public Task<FileStorageSearchResults> SearchAsync(CancellationToken token)
        {
            return this.SearchAsync(FileStorageSearchContext.Empty, token);
        }

        /// <summary>
        /// Asynchronously searches for the file share path the current user has access to in the workspace context.
        /// </summary>
        /// <param name="context">The file storage search context.</param>
        /// <returns>The task containing the results.</returns>
        /// <exception cref="Exception">Thrown when an error occurred performing the file storage search.</exception>
        public Task<FileStorageSearchResults> SearchAsync(FileStorageSearchContext context)
        {
            return this.SearchAsync(context, CancellationToken.None);
        }

        /// <summary>
        /// Asynchronously searches for the file share path the current user has access to in the workspace context.
        /// </summary>
        /// <param name="context">The file storage search context.</param>
        /// <param name="token">The token used to cancel the current operation.</param>
        /// <returns>The task containing the results.</returns>
        /// <exception cref="Exception">Thrown when an error occurred performing the file storage search.</exception>
        public async Task<FileStorageSearchResults> SearchAsync(FileStorageSearchContext context, CancellationToken token)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            ClientConfiguration config = new ClientConfiguration();
            // Both services are disposed when the search finishes, whether it returns or throws.
            // The other services created through the factory are not disposed here.
            using (IUserManagerService userManagerService = this.serviceFactory.CreateUserManagerService(config))
            using (IRelativityManagerService relativityManagerService = this.serviceFactory.CreateRelativityManagerService(userManagerService, config))
            {
                this.transferLog.LogDebug("Preparing to retrieve instance settings from the '{Host}' Relativity server to support the file storage search...", this.ConnectionInfo.Host);

                // Login must come before the cloud setting query, because that setting decides
                // whether any credential or node checks run below.
                userManagerService.Login();
                bool cloudInstance = await relativityManagerService.GetCloudInstanceAsync(token).ConfigureAwait(false);

                this.transferLog.LogDebug(
                    "Successfully retrieved the instance settings. The '{Host}' Relativity server cloud setting: {CloudInstance}",
                    this.ConnectionInfo.Host,
                    cloudInstance);

                // The context is checked in a fixed order: resource server, then workspace, then
                // resource pool, then all pools. The first criterion that is set wins, and the
                // others are ignored.
                if (!string.IsNullOrEmpty(context.ResourceServerCondition) || context.ResourceServerId > 0)
                {
                    // An explicit condition string takes precedence over the id. For example, id
                    // 1015 becomes 'ArtifactID' == 1015.
                    string condition = !string.IsNullOrEmpty(context.ResourceServerCondition) ? context.ResourceServerCondition : $"'ArtifactID' == {context.ResourceServerId}";
                    return await this.GetResourceServerConditionSearchResultsAsync(condition, cloudInstance, token).ConfigureAwait(false);
                }

                if (!string.IsNullOrEmpty(context.WorkspaceCondition) || context.WorkspaceId > 0)
                {
                    string condition = !string.IsNullOrEmpty(context.WorkspaceCondition) ? context.WorkspaceCondition : $"('Case Artifact ID' == {context.WorkspaceId})";
                    return await this.GetWorkspaceConditionSearchResultsAsync(condition, cloudInstance, token).ConfigureAwait(false);
                }

                List<ResourceServer> allResourceServers = new List<ResourceServer>();
                if (!string.IsNullOrEmpty(context.ResourcePoolCondition) || !string.IsNullOrEmpty(context.ResourcePoolName))
                {
                    // The pool name is inserted inside single quotes as it stands; nothing escapes
                    // quotes within the name.
                    string condition = !string.IsNullOrEmpty(context.ResourcePoolCondition) ? context.ResourcePoolCondition : $"'Name' == '{context.ResourcePoolName}'";
                    allResourceServers.AddRange(
                        await this.GetResourceServersByResourcePoolConditionAsync(condition, token).ConfigureAwait(false));
                }
                else
                {
                    allResourceServers.AddRange(await this.GetAllResourceServersAsync(token).ConfigureAwait(false));
                }

                // Servers are deduplicated by ArtifactId plus the hash of their type, and the
                // first of each group is kept. The key is a sum, so two different servers whose id
                // and type hash add up to the same value collapse into one, and a null type counts
                // as zero.
                List<ResourceServer> allDistinctResourceServers = allResourceServers
                    .GroupBy(x => x.ArtifactId + (x.ResourceServerType?.GetHashCode() ?? 0))
                    .Select(y => y.First()).ToList();

                IEnumerable<RelativityFileShare> relativityFileShares = await this.GetRelativityFileSharesAsync(allDistinctResourceServers, cloudInstance, token).ConfigureAwait(false);
                IEnumerable<RelativityBulkLoadFileShare> bulkLoadFileShares = await this.GetRelativityBulkLoadFileSharesAsync(allDistinctResourceServers, cloudInstance, token).ConfigureAwait(false);
                FileStorageSearchResults results = this.CreateFileStorageSearchResults(relativityFileShares, bulkLoadFileShares, cloudInstance);
                this.transferLog.LogDebug("Successfully performed the file storage search from the '{Host}' Relativity server.", this.ConnectionInfo.Host);

                return results;
            }
        }

        /// <summary>
        /// Validates whether or not the specified cloud Relativity file share has been configured correctly.
        /// </summary>
        /// <param name="fileShare">The file share to validate.</param>
        /// <param name="validateUrl">A value indicating whether or not to validate the Aspera URL.</param>
        /// <returns>A value indicating whether or not the file share is valid.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Validation checks should never cause an exception to get thrown.")]
        private static bool ValidateCloudRelativityFileShare(RelativityFileShareBase fileShare, bool validateUrl)
        {
            try
            {
                // Any exception while reading the properties is treated as invalid rather than
                // propagated, so validation never throws.
                bool valid = string.IsNullOrEmpty(fileShare.Error)
                             && fileShare.NodeCredential != null
                             && fileShare.TransferCredential != null
                             && !string.IsNullOrEmpty(fileShare.DocRoot)
                             && !string.IsNullOrEmpty(fileShare.Name);

                if (validateUrl)
                {
                    valid = valid && !string.IsNullOrEmpty(fileShare.Url);
                }

                // When validateUrl is false, an empty URL does not make the share invalid.
                return valid;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gathers all resource servers from all resource pools.
        /// </summary>
        /// <param name="token">The token used to cancel the current operation.</param>
        /// <returns>The task containing the resource servers.</returns>
        private async Task<IEnumerable<ResourceServer>> GetAllResourceServersAsync(CancellationToken token)
        {
            this.transferLog.LogDebug("Preparing to perform the 'all' resource pool file storage search on the '{Host}' Relativity server...", this.ConnectionInfo.Host);

            IResourcePoolService service = this.serviceFactory.CreateResourcePoolService();
            List<ResourceServer> servers = new List<ResourceServer>();

            IEnumerable<ResourcePool> resourcePools = await service.GetResourcePoolsAsync(token).ConfigureAwait(false);
            foreach (var resourcePool in resourcePools)
            {
                servers.AddRange(await service.GetResourceServersAsync(resourcePool, token).ConfigureAwait(false));
            }

            return servers;
        }

        /// <summary>
        /// Gathers resource servers from resource pools based on a condition.
        /// </summary>
        /// <param name="condition">The condition used to filter resource pools by.</param>
        /// <param name="token">The token used to cancel the current operation.</param>
        /// <returns>The task containing the resource servers.</returns>
        private async Task<IEnumerable<ResourceServer>> GetResourceServersByResourcePoolConditionAsync(string condition, CancellationToken token)
        {
            this.transferLog.LogDebug(
                "Preparing to perform the '{ResourcePoolCondition}' file storage search using the resource pool condition on the '{Host}' Relativity server...",
                condition,
                this.ConnectionInfo.Host);

            IResourcePoolService service = this.serviceFactory.CreateResourcePoolService();
            List<ResourceServer> servers = new List<ResourceServer>();

            IEnumerable<ResourcePool> resourcePools = await service.GetResourcePoolsAsync(condition, token).ConfigureAwait(false);
            foreach (var resourcePool in resourcePools)
            {
                servers.AddRange(await service.GetResourceServersAsync(resourcePool, token).ConfigureAwait(false));
            }

            return servers;
        }

        /// <summary>
        /// Asynchronously gathers resource servers from a condition and processes them.
        /// </summary>
        /// <param name="condition">The condition used to filter resource servers by.</param>
        /// <param name="cloudInstance">A value indicating whether or not the instance is in the cloud.</param>
        /// <param name="token">The token used to cancel the current operation.</param>
        /// <returns>The task containing the results.</returns>
        private async Task<FileStorageSearchResults> GetResourceServerConditionSearchResultsAsync(string condition, bool cloudInstance, CancellationToken token)
        {
            this.transferLog.LogDebug(
                "Preparing to perform the '{ResourceServerCondition}' file storage search using the resource server condition on the '{Host}' Relativity server...",
                condition,
                this.ConnectionInfo.Host);

            IResourceServerService service = this.serviceFactory.CreateResourceServerService();

            IEnumerable<FileShareResourceServer> servers = await service.GetFileShareResourceServersAsync(condition, token).ConfigureAwait(false);
            IEnumerable<RelativityFileShare> relativityFileShares = await this.GetRelativityFileSharesAsync(servers, cloudInstance, token).ConfigureAwait(false);
            FileStorageSearchResults results = this.CreateFileStorageSearchResults(
                relativityFileShares,
                new List<RelativityBulkLoadFileShare>(), // No bulk load file shares will ever exist because there is no corresponding SQL servers.
                cloudInstance);

            this.transferLog.LogDebug(
                "Successfully performed the '{ResourceServerCondition}' file storage search using the resource server condition on the '{Host}' Relativity server.",
                condition,
                this.ConnectionInfo.Host);

            return results;
        }

        /// <summary>
        /// Asynchronously performs a search for workspaces and processes them.
        /// </summary>
        /// <param name="condition">The condition used to filter workspaces by.</param>
        /// <param name="cloudInstance">A value indicating whether or not the instance is in the cloud.</param>
        /// <param name="token">The token used to cancel the current operation.</param>
        /// <returns>The task containing the results.</returns>
        private async Task<FileStorageSearchResults> GetWorkspaceConditionSearchResultsAsync(string condition, bool cloudInstance, CancellationToken token)
        {
            this.transferLog.LogDebug(
                 "Preparing to perform the '{WorkspaceCondition}' file storage search using the workspace condition on the '{Host}' Relativity server...",
                 condition,
                 this.ConnectionInfo.Host);

            IWorkspaceService service = this.serviceFactory.CreateWorkspaceService();
            IEnumerable<Workspace> workspaces = await service.GetAllWorkspacesAsync(condition, true, token).ConfigureAwait(false);

            List<FileShareResourceServer> fileShareResourceServers = new List<FileShareResourceServer>();
            List<SqlResourceServer> sqlResourceServers = new List<SqlResourceServer>();
            foreach (var workspace in workspaces)
            {
                // Duplicates are removed per workspace only, so a server shared by two workspaces
                // is added, and checked against its node, once for each workspace.
                fileShareResourceServers.AddRange(
                    workspace.FileShareResourceServers.GroupBy(x => x.ArtifactId)
                        .Select(y => y.First()));
                sqlResourceServers.AddRange(
                    workspace.SqlResourceServers.GroupBy(x => x.ArtifactId)
                        .Select(y => y.First()));
            }

            IEnumerable<RelativityFileShare> workspaceRelativityFileShares = await this.GetRelativityFileSharesAsync(fileShareResourceServers, cloudInstance, token).ConfigureAwait(false);
            IEnumerable<RelativityBulkLoadFileShare> bulkLoadFileShares = await this.GetRelativityBulkLoadFileSharesAsync(sqlResourceServers, cloudInstance, token).ConfigureAwait(false);
            FileStorageSearchResults results = this.CreateFileStorageSearchResults(workspaceRelativityFileShares, bulkLoadFileShares, cloudInstance);

            this.transferLog.LogDebug(
                 "Successfully performed the '{WorkspaceCondition}' file storage search using the workspace condition on the '{Host}' Relativity server.",
                 condition,
                 this.ConnectionInfo.Host);

            return results;
        }

        /// <summary>
        /// Asynchronously creates a storage result to be interpreted by the caller.
        /// </summary>
        /// <param name="resourceServers">The resource servers.</param>
        /// <param name="cloudInstance">A value indicating whether or not the instance is in the cloud.</param>
        /// <param name="token">The token used to cancel the current operation.</param>
        /// <returns>The storage result to be interpreted by the caller.</returns>
        private async Task<IEnumerable<RelativityFileShare>> GetRelativityFileSharesAsync(
            IEnumerable<ResourceServer> resourceServers,
            bool cloudInstance,
            CancellationToken token)
        {
            IEnumerable<FileShareResourceServer> fileShareResourceServers = await this.serviceFactory
                .CreateResourceServerService()
                .GetFileShareResourceServersAsync(resourceServers.Where(x => ResourceServerType.IsFileShareMatch(x.ResourceServerType)), token)
                .ConfigureAwait(false);

            return await this.GetRelativityFileSharesAsync(fileShareResourceServers, cloudInstance, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Asynchronously creates a storage result to be interpreted by the caller.
        /// </summary>
        /// <param name="fileShareResourceServers">The file share resource servers.</param>
        /// <param name="cloudInstance">A value indicating whether or not the instance is in the cloud.</param>
        /// <param name="token">The token used to cancel the current operation.</param>
        /// <returns>The storage result to be interpreted by the caller.</returns>
        private async Task<IEnumerable<RelativityFileShare>> GetRelativityFileSharesAsync(
            IEnumerable<FileShareResourceServer> fileShareResourceServers,
            bool cloudInstance,
            CancellationToken token)
        {
            List<RelativityFileShare> storageResults = new List<RelativityFileShare>();
            foreach (var fileShareResourceServer in fileShareResourceServers)
            {
                string docRoot = null;
                string errorMessage = null;
                // On an on-premises instance no credentials are checked and no node is contacted.
                // DocRoot and the error both stay null, and every share is later classed as valid.
                if (cloudInstance)
                {
                    try
                    {
                        // Both credentials missing gets its own message before the
                        // single-credential checks. Reordering these branches would change which
                        // message a server reports.
                        if (fileShareResourceServer.AsperaCredentials == null || (fileShareResourceServer.AsperaCredentials.TransferCredential == null && fileShareResourceServer.AsperaCredentials.NodeCredential == null))
                        {
                            errorMessage = CoreStrings.FileShareNodeAndTransferCredentialDoesNotExistErrorMessage;
                        }
                        else if (fileShareResourceServer.AsperaCredentials.TransferCredential == null)
                        {
                            errorMessage = CoreStrings.FileShareTransferCredentialDoesNotExistErrorMessage;
                        }
                        else if (fileShareResourceServer.AsperaCredentials.NodeCredential == null)
                        {
                            errorMessage = CoreStrings.FileShareNodeCredentialDoesNotExistErrorMessage;
                        }
                        else
                        {
                            SystemInfoResponseDto systemInfo = await this.GetNodeSystemInfoAsync(fileShareResourceServer.AsperaCredentials, token).ConfigureAwait(false);
                            if (systemInfo == null)
                            {
                                errorMessage = CoreStrings.FileShareNodeSystemInfoDoesNotExistErrorMessage;
                            }
                            else if (systemInfo.Error != null)
                            {
                                // The node's own user message is preferred, and the generic
                                // "system info does not exist" text is used only when that message
                                // is null or empty.
                                errorMessage = !string.IsNullOrEmpty(systemInfo.Error.UserMessage)
                                                   ? systemInfo.Error.UserMessage
                                                   : CoreStrings.FileShareNodeSystemInfoDoesNotExistErrorMessage;
                            }
                            else
                            {
                                docRoot = systemInfo.DocRoot;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure for one server, including cancellation through the token, is
                        // stored as that server's error instead of being thrown. The loop then
                        // moves on to the next server, so one bad node never aborts the search.
                        errorMessage = ex.Message;
                    }
                }

                // Every input server produces exactly one entry, valid or not; sorting them into
                // valid and failed sets is left to CreateFileStorageSearchResults.
                storageResults.Add(new RelativityFileShare(fileShareResourceServer, docRoot, errorMessage));
            }

            return storageResults;
        }

        private async Task<IEnumerable<RelativityBulkLoadFileShare>> GetRelativityBulkLoadFileSharesAsync(
            IEnumerable<ResourceServer> resourceServers,
            bool cloudInstance,
            CancellationToken token)
        {
            // Duplicate ids are not removed here; the workspace path removes duplicates only
            // within each workspace.
            List<int> sqlResourceServerIds = resourceServers.Where(x => ResourceServerType.IsSqlMatch(x.ResourceServerType)).Select(x => x.ArtifactId).ToList();
            if (sqlResourceServerIds.Count == 0)
            {
                return Enumerable.Empty<RelativityBulkLoadFileShare>();
            }

            // The ids become an IN list, for example ids 7 and 12 give ('ArtifactID' IN [7,12]).
            // An empty list returns early above, so the condition is never built with empty
            // brackets.
            string condition = $"('ArtifactID' IN [{string.Join(",", sqlResourceServerIds)}])";
            IEnumerable<SqlResourceServer> sqlResourceServers = await this.serviceFactory
                .CreateResourceServerService()
                .GetSqlResourceServersAsync(condition, token)
                .ConfigureAwait(false);

            return await this.GetRelativityBulkLoadFileSharesAsync(sqlResourceServers, cloudInstance, token).ConfigureAwait(false);
        }

        private async Task<IEnumerable<RelativityBulkLoadFileShare>> GetRelativityBulkLoadFileSharesAsync(
            IEnumerable<SqlResourceServer> sqlResourceServers,
            bool cloudInstance,
            CancellationToken token)
        {
            List<RelativityBulkLoadFileShare> storageResults = new List<RelativityBulkLoadFileShare>();
            foreach (var sqlResourceServer in sqlResourceServers)
            {
                string docRoot = null;
                string errorMessage = null;
                if (cloudInstance)
                {
                    try
                    {
                        // Missing credentials are checked in a fixed order (whole set, then node,
                        // then transfer), and each server records only the first failure found.
                        if (sqlResourceServer.AsperaCredentials == null)
                        {
                            errorMessage = CoreStrings.SqlResourceAsperaCredentialDoesNotExistErrorMessage;
                        }
                        else if (sqlResourceServer.AsperaCredentials.NodeCredential == null)
                        {
                            errorMessage = CoreStrings.SqlResourceNodeCredentialDoesNotExistErrorMessage;
                        }
                        else if (sqlResourceServer.AsperaCredentials.TransferCredential == null)
                        {
                            errorMessage = CoreStrings.SqlResourceTransferCredentialDoesNotExistErrorMessage;
                        }
                        else
                        {
                            SystemInfoResponseDto systemInfo = await this.GetNodeSystemInfoAsync(sqlResourceServer.AsperaCredentials, token).ConfigureAwait(false);
                            // There is no null or Error check here, unlike the file share path. A
                            // null response throws and is caught below, so its exception message
                            // becomes the error text. A response that carries an Error still
                            // yields whatever DocRoot it holds.
                            docRoot = systemInfo.DocRoot;
                        }
                    }
                    catch (Exception ex)
                    {
                        errorMessage = ex.Message;
                    }
                }

                storageResults.Add(new RelativityBulkLoadFileShare(sqlResourceServer, docRoot, errorMessage));
            }

            return storageResults;
        }

        /// <summary>
        /// Creates a storage result to be interpreted by the caller.
        /// </summary>
        /// <param name="fileShares">The file shares.</param>
        /// <param name="bulkLoadFileShares">The bulk load file shares.</param>
        /// <param name="cloudInstance">A value indicating whether or not the instance is in the cloud.</param>
        /// <returns>The storage result to be interpreted by the caller.</returns>
        private FileStorageSearchResults CreateFileStorageSearchResults(
            IEnumerable<RelativityFileShare> fileShares,
            IEnumerable<RelativityBulkLoadFileShare> bulkLoadFileShares,
            bool cloudInstance)
        {
            List<RelativityFileShare> errorFileShares = new List<RelativityFileShare>();
            List<RelativityFileShare> validFileShares = new List<RelativityFileShare>();
            List<RelativityBulkLoadFileShare> validBulkLoadFileShares = new List<RelativityBulkLoadFileShare>();
            List<RelativityBulkLoadFileShare> errorBulkLoadFileShares = new List<RelativityBulkLoadFileShare>();
            foreach (var fileShare in fileShares)
            {
                if (cloudInstance)
                {
                    // Only file shares must also carry a URL; bulk load shares are validated
                    // without one.
                    if (ValidateCloudRelativityFileShare(fileShare, true))
                    {
                        validFileShares.Add(fileShare);
                        continue;
                    }

                    errorFileShares.Add(fileShare);
                    continue;
                }

                validFileShares.Add(fileShare);
            }

            foreach (var bulkLoadFileShare in bulkLoadFileShares)
            {
                if (cloudInstance)
                {
                    if (ValidateCloudRelativityFileShare(bulkLoadFileShare, false))
                    {
                        validBulkLoadFileShares.Add(bulkLoadFileShare);
                        continue;
                    }

                    errorBulkLoadFileShares.Add(bulkLoadFileShare);
                    continue;
                }

                validBulkLoadFileShares.Add(bulkLoadFileShare);
            }

            // On a cloud instance each share was placed in exactly one list, and on-premises the
            // error lists stay empty. So these Except calls remove nothing under the loops above.
            validFileShares = validFileShares.Except(errorFileShares).ToList();
            validBulkLoadFileShares = validBulkLoadFileShares.Except(errorBulkLoadFileShares).ToList();
            return new FileStorageSearchResults(this.ConnectionInfo, cloudInstance, validFileShares, errorFileShares, validBulkLoadFileShares, errorBulkLoadFileShares);
        }

        /// <summary>
        /// Asynchronously retrieves the browsing information.
        /// </summary>
        /// <param name="credentials">The Aspera credentials used to obtain the node information.</param>
        /// <param name="token">The token used to cancel the current operation.</param>
        /// <returns>The task containing the node information.</returns>
        private async Task<SystemInfoResponseDto> GetNodeSystemInfoAsync(AsperaCredentials credentials, CancellationToken token)
        {
            // The repository wraps the shared TransferCache.Default, so cached node details
            // outlive this call and are seen by other searches until the five-minute expiration.
            // Disposing the repository at the end of the using block happens on every return path,
            // including the early null returns.
            using (MemoryCacheRepository cacheRepository = new MemoryCacheRepository(TransferCache.Default) { Expiration = TimeSpan.FromSeconds(DefaultCacheExpirationInSeconds) })
            {
                if (credentials == null)
                {
                    return null;
                }

                AsperaCredential credential = credentials.NodeCredential;
                if (credential == null)
                {
                    return null;
                }

                IAsperaNodeService service = this.serviceFactory.CreateAsperaNodeService(credential.HttpConnectionInfo);

                // The cache key is derived from the node credential alone, so file shares and SQL
                // servers that share a node credential share one cached result.
                string key = CoreMemoryCacheKeys.CreateAsperaNodeSystemInfoCacheKey(credential);

                // Retrieve the cached system info file.
                SystemInfoResponseDto systemInfo = cacheRepository.SelectByKey<SystemInfoResponseDto>(key);
                // A null cache entry and a missing entry look the same, so a node that returned
                // nothing is asked again on every call.
                if (systemInfo == null)
                {
                    systemInfo = await service.GetSystemInfoAsync(token).ConfigureAwait(false);
                }

                if (systemInfo != null)
                {
                    // The upsert runs on a cache hit as well as after a fresh fetch, so every read
                    // of a key writes the entry again.
                    cacheRepository.Upsert(key, systemInfo);
                }

                return systemInfo;
            }
        }
    }
}
