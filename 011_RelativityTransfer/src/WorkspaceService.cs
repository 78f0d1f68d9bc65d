/*
 * Looks up workspaces by POSTing a condition to the workspace QueryResult endpoint and mapping
 * each returned row into a Workspace. When asked, it also fills in each workspace's file share and
 * SQL resource servers through two GETs, plus one Aspera credential lookup per server. Every
 * request goes through a new RestClient whose retry waits 2^attempt seconds and reports each retry
 * to OnRetry. GetWorkspaceAsync narrows the query to one Case Artifact ID and always asks for
 * resource servers. It returns the admin workspace without making any request.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;

	using Relativity.Transfer.Dto;
	using Relativity.Transfer.Resources;

	/// <summary>
	/// Looks up workspaces, with their file share and SQL resource servers, over the platform's REST API.
	/// </summary>
	/// <remarks>
	/// POST /Relativity.REST/Relativity/Workspace/QueryResult with a condition and the fields gives a <see cref="WorkspaceResultsDto"/>;
	/// GET /Relativity.REST/Relativity/Workspace/{id}/FileShareResourceServers and .../SqlResourceServers give the workspace's servers.
	/// </remarks>
	internal class WorkspaceService : RestServiceBase, IWorkspaceService
	{
		private const string WorkspaceEndpoint = "/Relativity.REST/Relativity/Workspace";

		/// <summary>
		/// These four fields are requested in every QueryResult POST; the Workspace properties are
		/// copied from the DTO the response is read into.
		/// </summary>
		private static readonly string[] WorkspaceFields = { "Case Artifact ID", "Name", "Download Handler Application Path", "Default File Location" };

		public WorkspaceService(RelativityConnectionInfo connectionInfo, ITransferLog log, int maxRetryAttempts, double timeoutSeconds)
			: base(connectionInfo, log, maxRetryAttempts, timeoutSeconds)
		{
		}

		public async Task<IEnumerable<Workspace>> GetAllWorkspacesAsync(string condition, bool includeResourceServers, CancellationToken token)
		{
			string endpoint = WorkspaceEndpoint + "/QueryResult";
			var client = new RestClient(new HttpConnectionInfo(this.ConnectionInfo), this.Log, this.TimeoutSeconds, this.MaxRetryAttempts);
			// The backoff lambda gives 2, 4 and 8 seconds for retry attempts 1, 2 and 3; both
			// message lambdas ignore the status code they receive.
			WorkspaceResultsDto results = await client.RequestPostAsync<WorkspaceResultsDto>(
				endpoint,
				SerializationHelper.SerializeToJson(new { condition, fields = WorkspaceFields }),
				retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
				this.OnRetry,
				code => CoreStrings.WorkspaceHttpGetExceptionMessage,
				code => string.Format(CultureInfo.CurrentCulture, CoreStrings.WorkspaceConditionHttpGetExceptionMessage, endpoint),
				token).ConfigureAwait(false);
			var workspaces = new List<Workspace>();
			// A null response or a null Results list gives an empty list rather than an exception.
			foreach (WorkspaceDto dto in results?.Results ?? new List<WorkspaceDto>())
			{
				var workspace = new Workspace
				{
					ArtifactId = dto.ArtifactId,
					DefaultFileShareUncPath = dto.DefaultFileLocation,
					DownloadHandlerUrl = dto.DownloadHandlerUrl,
					Name = dto.Name
				};

				// Each workspace's servers are fetched and awaited in turn, so a query matching N
				// workspaces makes N rounds of server lookups one after another.
				if (includeResourceServers)
				{
					await this.AssignResourceServersAsync(workspace, token).ConfigureAwait(false);
				}

				workspaces.Add(workspace);
			}

			return workspaces;
		}

		public Task<Workspace> GetWorkspaceAsync(CancellationToken token) => this.GetWorkspaceAsync(this.ConnectionInfo.WorkspaceId, token);

		/// <summary>
		/// The workspace with its resource servers; the admin workspace is not looked up. Throws a fatal <see cref="TransferException"/> when there is no such workspace.
		/// </summary>
		public async Task<Workspace> GetWorkspaceAsync(int workspaceId, CancellationToken token)
		{
			// No REST call is made for the admin workspace, so its resource servers are not filled
			// in by this method.
			if (Workspace.IsAdminWorkspace(workspaceId))
			{
				return Workspace.AdminWorkspace;
			}

			IEnumerable<Workspace> workspaces = await this.GetAllWorkspacesAsync(
				string.Format(CultureInfo.InvariantCulture, "'Case Artifact ID' == {0}", workspaceId),
				true,
				token).ConfigureAwait(false);
			// FirstOrDefault re-checks the id, so a row with another id that the query returned is
			// never handed back.
			return workspaces.FirstOrDefault(x => x.ArtifactId == workspaceId)
				?? throw new TransferException(string.Format(CultureInfo.CurrentCulture, CoreStrings.WorkspaceNotFoundExceptionMessage, workspaceId), true);
		}

		private async Task AssignResourceServersAsync(Workspace workspace, CancellationToken token)
		{
			// The cloud flag is read once per workspace and stamped onto every file share and SQL
			// server built below.
			bool cloudInstance = await this.GetIsRelativityOneInstanceAsync(token).ConfigureAwait(false);
			// Each server, file share or SQL, gets its own Aspera credential request, made in
			// sequence after the server is built.
			var credentialService = new CredentialService(this.ConnectionInfo, this.Log, this.MaxRetryAttempts, this.TimeoutSeconds);
			string endpoint = string.Format(CultureInfo.InvariantCulture, "{0}/{1}", WorkspaceEndpoint, workspace.ArtifactId);
			List<FileShareResourceServerDto> fileShareDtos = await this.GetAsync<List<FileShareResourceServerDto>>(
				endpoint + "/FileShareResourceServers",
				CoreStrings.WorkspaceFileShareResourceServersHttpGetExceptionMessage,
				token).ConfigureAwait(false);
			var fileShares = new List<FileShareResourceServer>();
			// A null server list is treated as empty, which leaves the workspace with no file
			// shares and no default share.
			foreach (FileShareResourceServerDto dto in fileShareDtos ?? new List<FileShareResourceServerDto>())
			{
				FileShareResourceServer server = ResourceServerService.CreateFileShareResourceServer(dto, cloudInstance);
				server.AsperaCredentials = await credentialService.GetResourceServerAsperaCredentialsAsync(server.ArtifactId, token).ConfigureAwait(false);
				fileShares.Add(server);
			}

			List<SqlResourceServerDto> sqlDtos = await this.GetAsync<List<SqlResourceServerDto>>(
				endpoint + "/SqlResourceServers",
				CoreStrings.WorkspaceSqlResourceServersHttpGetExceptionMessage,
				token).ConfigureAwait(false);
			var sqlServers = new List<SqlResourceServer>();
			foreach (SqlResourceServerDto dto in sqlDtos ?? new List<SqlResourceServerDto>())
			{
				// A missing ServerType gives a type with ArtifactId 0 and a null Name, which
				// IsType never matches as primary or distributed.
				var server = new SqlResourceServer
				{
					ArtifactId = dto.ArtifactId,
					BcpPath = dto.BcpPath,
					CloudInstance = cloudInstance,
					Name = dto.Name,
					ResourceServerType = new ResourceServerType { ArtifactId = dto.ServerType?.ArtifactId ?? 0, Name = dto.ServerType?.Name },
					Version = dto.Version
				};
				server.AsperaCredentials = await credentialService.GetResourceServerAsperaCredentialsAsync(server.ArtifactId, token).ConfigureAwait(false);
				sqlServers.Add(server);
			}

			workspace.FileShareResourceServers = fileShares;
			workspace.SqlResourceServers = sqlServers;
			// The primary and the distributed server are each the first SQL server whose type name
			// equals the current or the older type name, ignoring case; when none matches, the
			// property is null.
			workspace.PrimarySqlResourceServer = sqlServers.FirstOrDefault(x => IsType(x, ResourceServerType.SqlPrimaryResourceServerType, ResourceServerType.SqlPrimaryAltResourceServerType));
			workspace.DistributedSqlResourceServer = sqlServers.FirstOrDefault(x => IsType(x, ResourceServerType.SqlDistributedResourceServerType, ResourceServerType.SqlDistributedAltResourceServerType));
			// The default share is matched on its UNC path, ignoring case and trailing slashes or
			// backslashes, so "\\srv\files\" equals "\\srv\Files"; two null paths also compare
			// equal, and no match leaves DefaultFileShare unset.
			FileShareResourceServer defaultServer = fileShares.FirstOrDefault(
				x => string.Equals(x.UncPath?.TrimEnd('\\', '/'), workspace.DefaultFileShareUncPath?.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase));
			if (defaultServer != null)
			{
				workspace.DefaultFileShare = new RelativityFileShare(defaultServer);
			}
		}

		private static bool IsType(SqlResourceServer server, string name, string oldName) =>
			string.Equals(server.ResourceServerType?.Name, name, StringComparison.OrdinalIgnoreCase)
			|| string.Equals(server.ResourceServerType?.Name, oldName, StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// This uses the same RestClient setup and 2^attempt backoff as the query; errorMessage is
		/// a format string whose {0} receives the endpoint.
		/// </summary>
		private Task<T> GetAsync<T>(string endpoint, string errorMessage, CancellationToken token)
		{
			var client = new RestClient(new HttpConnectionInfo(this.ConnectionInfo), this.Log, this.TimeoutSeconds, this.MaxRetryAttempts);
			return client.RequestGetAsync<T>(
				endpoint,
				retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
				this.OnRetry,
				code => CoreStrings.WorkspaceHttpGetExceptionMessage,
				code => string.Format(CultureInfo.CurrentCulture, errorMessage, endpoint),
				token);
		}

		/// <summary>
		/// The retry callback given to every RestClient only logs the exception, the wait before
		/// the next try and the host.
		/// </summary>
		private void OnRetry(Exception exception, TimeSpan timespan, Polly.Context context) =>
			this.Log.LogError(exception, "Retry - {Timespan} - Failed to retrieve the workspace information from the '{Host}' server.", timespan, this.ConnectionInfo.Host);
	}
}
