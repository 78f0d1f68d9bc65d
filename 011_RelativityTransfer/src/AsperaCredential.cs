namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;

	using Relativity.Transfer.Resources;

	/// <summary>
	/// An Aspera account: a platform credential of type "Aspera" with the secrets "url", "accountName" and "accountPassword".
	/// The account name and password are kept protected.
	/// </summary>
	public sealed class AsperaCredential
	{
		private const string CredentialTypeName = "Aspera";
		private const string UrlKey = "url";
		private const string AccountNameKey = "accountName";
		private const string AccountPasswordKey = "accountPassword";

		public AsperaCredential(Credential credential)
		{
			Validate(credential);
			this.ArtifactId = credential.ArtifactId;
			this.Name = credential.Name;
			this.Host = CreateHost(credential.GetSecretValue(UrlKey));
			this.AccountUserName = credential.GetSecretValue(AccountNameKey).ProtectData().ToArray();
			this.AccountPassword = credential.GetSecretValue(AccountPasswordKey).ProtectData().ToArray();
		}

		public IEnumerable<byte> AccountPassword { get; }

		public IEnumerable<byte> AccountUserName { get; }

		public int ArtifactId { get; }

		public Uri Host { get; }

		public HttpConnectionInfo HttpConnectionInfo =>
			new HttpConnectionInfo(this.Host, new BasicAuthenticationCredential(this.AccountUserName.UnprotectData(), this.AccountPassword.UnprotectData()));

		public string Name { get; }

		/// <summary>
		/// Throws <see cref="ArgumentException"/> unless the credential is an Aspera account with a well-formed host, a user name and a password.
		/// </summary>
		public static void Validate(Credential credential)
		{
			if (credential == null)
			{
				throw new ArgumentNullException(nameof(credential));
			}

			if (string.Compare(credential.CredentialType, CredentialTypeName, StringComparison.OrdinalIgnoreCase) != 0)
			{
				throw new ArgumentException(CoreStrings.AsperaAccountCredentialTypeArgumentExceptionMessage, nameof(credential));
			}

			string url = credential.GetSecretValue(UrlKey);
			if (string.IsNullOrWhiteSpace(url))
			{
				throw new ArgumentException(CoreStrings.AsperaAccountHostArgumentExceptionMessage, nameof(credential));
			}

			CreateHost(url);
			if (string.IsNullOrEmpty(credential.GetSecretValue(AccountNameKey)))
			{
				throw new ArgumentException(CoreStrings.AsperaAccountUserNameArgumentExceptionMessage, nameof(credential));
			}

			if (string.IsNullOrEmpty(credential.GetSecretValue(AccountPasswordKey)))
			{
				throw new ArgumentException(CoreStrings.AsperaAccountPasswordArgumentExceptionMessage, nameof(credential));
			}
		}

		/// <summary>
		/// Creates a platform credential holding this account.
		/// </summary>
		public Credential CreateCredential() =>
			new Credential(
				this.ArtifactId,
				this.Name,
				CredentialTypeName,
				new Dictionary<string, string>
				{
					{ UrlKey, this.Host.ToString() },
					{ AccountNameKey, this.AccountUserName.UnprotectData() },
					{ AccountPasswordKey, this.AccountPassword.UnprotectData() }
				});

		private static Uri CreateHost(string url)
		{
			// A bare host name (e.g. "example.com") is an https host.
			string value = url.Contains("://") ? url : "https://" + url;
			if (!Uri.TryCreate(value, UriKind.Absolute, out Uri host) || string.IsNullOrEmpty(host.Host))
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, CoreStrings.AsperaAccountHostNotWellFormedExceptionMessage, url));
			}

			return host;
		}
	}
}
