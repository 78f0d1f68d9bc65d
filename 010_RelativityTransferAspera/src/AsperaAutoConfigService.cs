namespace Relativity.Transfer.Aspera
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Threading;
	using System.Threading.Tasks;
	using Relativity.Transfer.Aspera.Resources;

	/// <summary>
	/// Provides integration with Relativity workspace auto-configuration of Aspera configuration properties.
	/// </summary>
	internal class AsperaAutoConfigService
	{
		/// <summary>
		/// The workspace service.
		/// </summary>
		private readonly IWorkspaceService workspaceService;

		/// <summary>
		/// Initializes a new instance of the <see cref="AsperaAutoConfigService"/> class.
		/// </summary>
		/// <param name="service">
		/// The workspace service.
		/// </param>
		public AsperaAutoConfigService(IWorkspaceService service)
		{
			if (service == null)
			{
				throw new ArgumentNullException("service");
			}

			this.workspaceService = service;
		}

		/// <summary>
		/// Automatically configures the configuration based on resolved system level values.
		/// </summary>
		/// <param name="configuration">
		/// The client configuration.
		/// </param>
		/// <param name="token">
		/// The token that monitors for cancellation requests.
		/// </param>
		/// <returns>
		/// The task that represents the asynchronous operation.
		/// </returns>
		public async Task ApplyAsync(ClientConfiguration configuration, CancellationToken token)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			Credential credential;

			// Check to see if the caller specified the target file share for auto-config.
			Credential fileShareCredential = configuration.TargetFileShare?.Credential;
			if (fileShareCredential != null)
			{
				AsperaAutoConfigService.ValidateCredential(fileShareCredential);
				// The file share credential replaces any credential the caller also set on the
				// configuration.
				configuration.Credential = fileShareCredential;
				return;
			}

			// Check to see if the caller specified the credential for auto-config.
			if (configuration.Credential != null)
			{
				AsperaAutoConfigService.ValidateCredential(configuration.Credential);
				// An explicit credential is kept as it is and only validated; serialized settings
				// are not consulted.
				return;
			}

			// Check to see if the client configuration serialized an Aspera credential.
			Credential serializedCredential = AsperaAutoConfigService.GetSerializedCredential(configuration);
			if (serializedCredential != null)
			{
				AsperaAutoConfigService.ValidateCredential(serializedCredential);
				configuration.Credential = serializedCredential;
				return;
			}

			// Get the transfer credential based on the workspace default file share.
			if ((credential = await this.GetWorkspaceCredentialAsync(configuration, token).ConfigureAwait(false)) == null)
			{
				// This surfaces the issue on running a transfer as oppose to creating the client.
				// Any exceptions during the Client construction are swallowed by design and cause issues during debugging.
				throw new TransferException(AsperaStrings.AsperaNoTransferCredentialExceptionMessage);
			}

			// Workspace credentials get the same validation as caller-supplied ones before they
			// are stored on the configuration.
			AsperaAutoConfigService.ValidateCredential(credential);
			configuration.Credential = credential;
		}

		/// <summary>
		/// Validates the transfer credential by ensuring all properties are set with valid values.
		/// </summary>
		/// <param name="credential">
		/// The credential to validate.
		/// </param>
		/// <exception cref="TransferException">
		/// The credential properties are invalid.
		/// </exception>
		private static void ValidateCredential(Credential credential)
		{
			try
			{
				AsperaCredential.Validate(credential);
			}
			catch (ArgumentException e)
			{
				// ArgumentException from validation is wrapped so callers see TransferException
				// for a bad credential, whatever its source.
				throw new TransferException(
					AsperaStrings.AsperaSpecifiedCredentialFieldsExceptionMessage,
					e);
			}
		}

		/// <summary>
		/// Gets the credential that was serialized into the client configuration.
		/// </summary>
		/// <param name="configuration">
		/// The client configuration.
		/// </param>
		/// <returns>
		/// The credential that was serialized into the client configuration or <c>null</c> when the
		/// configuration is missing any required parameter.
		/// </returns>
		/// <exception cref="TransferException">
		/// The client configuration serialized credential properties are invalid.
		/// </exception>
		private static Credential GetSerializedCredential(ClientConfiguration configuration)
		{
			Uri builderHost = null;
			if (configuration.ContainsKey("aspera-host"))
			{
				// A host that does not parse leaves builderHost null, and the method then returns
				// null instead of throwing.
				Uri.TryCreate(
					configuration["aspera-host"] as string,
					UriKind.RelativeOrAbsolute,
					out builderHost);
			}

			string builderUsername = null;
			if (configuration.ContainsKey("aspera-account-username"))
			{
				builderUsername = configuration["aspera-account-username"] as string;
			}

			string builderPassword = null;
			if (configuration.ContainsKey("aspera-account-password"))
			{
				builderPassword = configuration["aspera-account-password"] as string;
			}

			// All three of host, user name and password must be present; if any is missing the
			// serialized path is skipped and the workspace lookup is tried next.
			if (builderHost == null ||
			    string.IsNullOrEmpty(builderUsername) ||
			    string.IsNullOrEmpty(builderPassword))
			{
				return null;
			}

			try
			{
				// Attempt to create the credential and validate the properties.
				Credential builderCredential = new Credential(
					1,
					"Serialized",
					"Aspera",
					new Dictionary<string, string>
					{
						{ "url", builderHost.ToString() },
						{ "accountName", builderUsername },
						{ "accountPassword", builderPassword }
					});

				// Unlike missing values, values that are present but invalid throw a
				// TransferException rather than falling through to the workspace lookup.
				AsperaCredential.Validate(builderCredential);
				return builderCredential;
			}
			catch (ArgumentException e)
			{
				throw new TransferException(
					AsperaStrings.AsperaSpecifiedCredentialFieldsExceptionMessage,
					e);
			}
		}

		/// <summary>
		/// Gets the transfer credential used by the client by detecting the workspace default file share Resource Server.
		/// </summary>
		/// <param name="configuration">
		/// The client configuration.
		/// </param>
		/// <param name="token">
		/// The token that monitors for cancellation requests.
		/// </param>
		/// <returns>
		/// The task that returns the workspace specific transfer credential.
		/// </returns>
		/// <exception cref="TransferException">
		/// The workspace credential cannot be resolved.
		/// </exception>
		private async Task<Credential> GetWorkspaceCredentialAsync(ClientConfiguration configuration, CancellationToken token)
		{
			// The admin workspace has no default file share to fall back on, so the caller must
			// have supplied a credential; both branches throw with the second argument true.
			if (Workspace.IsAdminWorkspace(this.workspaceService.ConnectionInfo.WorkspaceId))
			{
				// This is an unrecoverable workspace specific error that we handle specially here so we can
				// surface the proper error message instead of using the more general exception we throw afterwards.
				if (configuration.TargetFileShare != null &&
				    !string.IsNullOrEmpty(configuration.TargetFileShare.Error))
				{
					throw new TransferException(
						string.Format(
							CultureInfo.CurrentCulture,
							AsperaStrings.AsperaInvalidTargetFileShareAdminWorkspaceExceptionMessage,
							configuration.TargetFileShare.Error),
						true);
				}

				throw new TransferException(
					AsperaStrings.AsperaTargetFileShareAndTransferCredentialNullAdminWorkspaceExceptionMessage,
					true);
			}

			Workspace workspace = await this.workspaceService.GetWorkspaceAsync(token).ConfigureAwait(false);
			if (workspace == null)
			{
				// This indicates a failure in the library and not user error.
				throw new TransferException(
					string.Format(
						CultureInfo.CurrentCulture,
						AsperaStrings.AsperaTransferCredentialInvalidWorkspaceExceptionMessage,
						this.workspaceService.ConnectionInfo.WorkspaceId),
					true);
			}

			Credential credential = null;
			switch (configuration.FileTransferHint)
			{
				// Native transfers use only the default file share credential, with no fallback to
				// the database servers.
				case FileTransferHint.Natives:
					if (workspace.DefaultFileShare != null &&
					    workspace.DefaultFileShare.AsperaCredentials?.TransferCredential != null)
					{
						credential = workspace.DefaultFileShare.AsperaCredentials.TransferCredential.CreateCredential();
					}

					// Ensure the workspace was configured with the proper fallback scenario.
					if (credential == null)
					{
						throw new TransferException(
							string.Format(
								CultureInfo.InvariantCulture,
								AsperaStrings.AsperaNativeWorkspaceCredentialNotDefinedExceptionMessage,
								workspace.Name,
								workspace.ArtifactId));
					}

					return credential;
				// Bulk load tries the primary SQL resource server first and falls back to the
				// distributed one only when the primary has no transfer credential.
				case FileTransferHint.BulkLoad:
					if (workspace.PrimarySqlResourceServer?.AsperaCredentials?.TransferCredential != null)
					{
						credential =
							workspace.PrimarySqlResourceServer.AsperaCredentials.TransferCredential.CreateCredential();
					}

					if (credential == null)
					{
						if (workspace.DistributedSqlResourceServer?.AsperaCredentials?.TransferCredential != null)
						{
							credential =
								workspace.DistributedSqlResourceServer.AsperaCredentials.TransferCredential
									.CreateCredential();
						}
					}

					// Ensure the workspace was configured with the proper fallback scenario.
					if (credential == null)
					{
						throw new TransferException(
							string.Format(
								CultureInfo.InvariantCulture,
								AsperaStrings.AsperaBulkLoadWorkspaceCredentialNotDefinedExceptionMessage,
								workspace.Name,
								workspace.ArtifactId));
					}

					return credential;
				// Any other hint throws; it never falls back to one of the two supported lookups.
				default:
					throw new TransferException(
						string.Format(
							CultureInfo.InvariantCulture,
							AsperaStrings.AsperaCredentialUnsupportedHintExceptionMessage,
							workspace.Name,
							workspace.ArtifactId,
							configuration.FileTransferHint));
			}
		}
	}
}
