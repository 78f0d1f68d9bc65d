namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Defines global cache keys that can be used for various services.
	/// </summary>
	internal static class CoreMemoryCacheKeys
	{
		/// <summary>
		/// The unique identifier of the cache for the results of a specific Aspera server's system info call.
		/// </summary>
		public const string AsperaNodeSystemInfoCacheId = "3350766C-F546-4EAC-97B6-808EA5BA92D9";

		/// <summary>
		/// The unique identifier of the cache for Relativity instance settings.
		/// </summary>
		public const string InstanceSettingsCacheId = "840AAF66-601C-416C-80EE-43A379EBCBF6";

		/// <summary>
		/// The unique identifier of the cache for Service Account Credentials.
		/// </summary>
		public const string CredentialCacheId = "9608F235-C3D6-4EE3-AFB7-96B1A6D571B4";

		/// <summary>
		/// The unique identifier of the cache for Resource Server Aspera Credentials.
		/// </summary>
		public const string ResourceServerAsperaCredentialsCacheId = "A5232C3E-89C3-41A3-A790-E36C9009920D";

		/// <summary>
		/// The unique identifier of the cache for Support Checks.
		/// </summary>
		public const string SupportCheckCacheId = "8DFC033D-1545-4BE4-9F87-C2BC3B60AF96";

		/// <summary>
		/// The unique identifier of the cache for the workspace.
		/// </summary>
		public const string WorkspaceCacheId = "436BBF81-C99E-42B5-AE23-F12B9B6244B8";

		/// <summary>
		/// The unique identifier of the cache for the Relativity version.
		/// </summary>
		public const string RelativityVersionCacheId = "EA392130-3F59-44D6-ADAF-77007F8AEE14";

		/// <summary>
		/// The unique identifier of the cache for the workspace credential types.
		/// </summary>
		public const string WorkspaceCredentialsCacheId = "AB5E8515-330A-48B5-B0FD-821F2BBF0892";

		/// <summary>
		/// Creates the unique cache key for storing the result of Aspera's node system info call.
		/// </summary>
		/// <param name="credential">
		/// The credential used to make the request to the server.
		/// </param>
		/// <returns>
		/// The cache key as a <see cref="string"/>.
		/// </returns>
		public static string CreateAsperaNodeSystemInfoCacheKey(AsperaCredential credential)
		{
			// The account user name is stored protected and is unprotected here, so the key holds
			// the plain value.
			if (credential == null)
			{
				throw new ArgumentNullException("credential");
			}

			// Upper-casing makes keys case-insensitive, so hosts or names that differ only by case
			// share one cache entry.
			return string.Format(
				"{0}.{1}.{2}.{3}.{4}",
				AsperaNodeSystemInfoCacheId,
				credential.Host,
				credential.ArtifactId,
				credential.Name,
				credential.AccountUserName.UnprotectData()).ToUpperInvariant();
		}

		/// <summary>
		/// Creates the unique cache key for storing a credential.
		/// </summary>
		/// <param name="host">
		/// The host of the Relativity instance.
		/// </param>
		/// <param name="condition">
		/// The name of the credential type.
		/// </param>
		/// <returns>
		/// The cache key as a <see cref="string"/>.
		/// </returns>
		public static string CreateCredentialKey(Uri host, string condition)
		{
			if (host == null)
			{
				throw new ArgumentNullException("host");
			}

			// A null or empty condition gives the shorter host-only key, which differs from any
			// key built with a condition.
			if (string.IsNullOrEmpty(condition))
			{
				return string.Format("{0}.{1}", CredentialCacheId, host).ToUpperInvariant();
			}

			return string.Format("{0}.{1}.{2}", CredentialCacheId, host, condition).ToUpperInvariant();
		}

		/// <summary>
		/// Creates the unique cache key for storing the results of least busy Aspera credentials.
		/// </summary>
		/// <param name="host">
		/// The host of the Relativity instance.
		/// </param>
		/// <param name="resourceServerArtifactId">
		/// The Relativity unique identifier of the resource server.
		/// </param>
		/// <returns>
		/// The cache key as a <see cref="string"/>.
		/// </returns>
		public static string CreateResourceServerAsperaCredentialsKey(Uri host, int resourceServerArtifactId)
		{
			if (host == null)
			{
				throw new ArgumentNullException("host");
			}

			// The server artifact id is part of the key, so each resource server on a host has its
			// own cached credentials.
			return string.Format(
				"{0}.{1}.{2}",
				ResourceServerAsperaCredentialsCacheId,
				host,
				resourceServerArtifactId).ToUpperInvariant();
		}

		/// <summary>
		/// Creates the unique cache key for storing a support check result.
		/// </summary>
		/// <param name="connectionInfo">
		/// The connection information.
		/// </param>
		/// <param name="clientId">
		/// The client unique identifier.
		/// </param>
		/// <param name="supportCheckPath">
		/// The path to the support check.
		/// </param>
		/// <returns>
		/// The cache key as a <see cref="string"/>.
		/// </returns>
		public static string CreateSupportCheckKey(
			RelativityConnectionInfo connectionInfo,
			Guid clientId,
			string supportCheckPath)
		{
			if (connectionInfo == null)
			{
				throw new ArgumentNullException("connectionInfo");
			}

			// The host is checked separately so a connection with no host fails with a descriptive
			// message instead of forming a key with an empty segment.
			if (connectionInfo.Host == null)
			{
				throw new ArgumentException(
					Resources.CoreStrings.RelativityConnectionHostArgumentExceptionMessage,
					"connectionInfo");
			}

			// The key combines client, workspace, host and path, so one check cached for one
			// client is never reused for another.
			return string.Format(
				"{0}.{1}.{2}.{3}.{4}",
				SupportCheckCacheId,
				clientId,
				connectionInfo.WorkspaceId,
				connectionInfo.Host,
				supportCheckPath).ToUpperInvariant();
		}

		/// <summary>
		/// Creates the unique cache key for storing the result of Relativity version call.
		/// </summary>
		/// <param name="host">
		/// The host of the Relativity instance.
		/// </param>
		/// <returns>
		/// The cache key as a <see cref="string"/>.
		/// </returns>
		public static string CreateRelativityVersionKey(Uri host)
		{
			if (host == null)
			{
				throw new ArgumentNullException("host");
			}

			// Instance settings and the version are cached per host only, independent of
			// workspace.
			return string.Format("{0}.{1}", RelativityVersionCacheId, host).ToUpperInvariant();
		}

		/// <summary>
		/// Creates a cache key for storing a Relativity workspaces.
		/// </summary>
		/// <param name="host">
		/// The host of the Relativity instance.
		/// </param>
		/// <param name="workspaceId">
		/// The unique identifier of the workspace.
		/// </param>
		/// <returns>
		/// The cache key as a <see cref="string"/>.
		/// </returns>
		public static string CreateWorkspaceKey(Uri host, int workspaceId)
		{
			if (host == null)
			{
				throw new ArgumentNullException("host");
			}

			return string.Format("{0}.{1}.{2}", WorkspaceCacheId, host, workspaceId).ToUpperInvariant();
		}

		/// <summary>
		/// Creates a cache key for storing a Relativity credential.
		/// </summary>
		/// <param name="host">
		/// The host of the Relativity instance.
		/// </param>
		/// <param name="workspaceId">
		/// The unique identifier of the workspace.
		/// </param>
		/// <param name="credentialType">
		/// The credential type.
		/// </param>
		/// <returns>
		/// The cache key as a <see cref="string"/>.
		/// </returns>
		public static string CreateWorkspaceCredentialKey(Uri host, int workspaceId, string credentialType)
		{
			if (host == null)
			{
				throw new ArgumentNullException("host");
			}

			// The credential type is required here, unlike CreateCredentialKey, which accepts an
			// empty condition.
			if (string.IsNullOrEmpty(credentialType))
			{
				throw new ArgumentNullException("credentialType");
			}

			return
				string.Format(
					"{0}.{1}.{2}.{3}",
					WorkspaceCredentialsCacheId,
					host,
					workspaceId,
					credentialType).ToUpperInvariant();
		}

		/// <summary>
		/// Creates the unique cache key for storing instance settings.
		/// </summary>
		/// <param name="host">
		/// The host of the Relativity instance.
		/// </param>
		/// <returns>
		/// The cache key as a <see cref="string"/>.
		/// </returns>
		public static string CreateInstanceSettingsKey(Uri host)
		{
			if (host == null)
			{
				throw new ArgumentNullException("host");
			}

			return string.Format("{0}.{1}", InstanceSettingsCacheId, host).ToUpperInvariant();
		}
	}
}
