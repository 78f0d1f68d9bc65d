using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents a credential whose secret values are kept protected.
	/// </summary>
	[DebuggerStepThrough]
	public sealed class Credential
	{
		/// <summary>
		/// The confidential data dictionary.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Dictionary<string, byte[]> securedSecrets = new Dictionary<string, byte[]>();

		/// <summary>
		/// Initializes a new instance of the <see cref="Credential" /> class.
		/// </summary>
		/// <param name="artifactId">The artifact identifier.</param>
		/// <param name="name">The name.</param>
		/// <param name="credentialType">Type of the credential.</param>
		/// <param name="secrets">
		/// The secret data.
		/// </param>
		public Credential(int artifactId, string name, string credentialType, IDictionary<string, string> secrets)
		{
			// Identifiers must be 1 or higher; zero and negative values are rejected with a
			// formatted message.
			if (artifactId < 1)
			{
				var message = string.Format(
					CultureInfo.CurrentCulture,
					CoreStrings.ArtifactOutOfRangeExceptionMessage,
					"Credential");
				throw new ArgumentOutOfRangeException(nameof(artifactId), message);
			}

			// An empty name is rejected with ArgumentNullException, the same as a null one.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(nameof(name));
			}

			if (string.IsNullOrEmpty(credentialType))
			{
				throw new ArgumentNullException(nameof(credentialType));
			}

			if (secrets == null)
			{
				throw new ArgumentNullException(nameof(secrets));
			}

			this.ArtifactId = artifactId;
			this.Name = name;
			this.CredentialType = credentialType;

			// Each secret is protected as it is copied in, so this instance never stores
			// plain-text values. Later changes to the caller's dictionary do not reach it.
			foreach (var key in secrets.Keys)
			{
				this.securedSecrets.Add(key, secrets[key].ProtectData().ToArray());
			}
		}

		/// <summary>
		/// Gets the artifact identifier.
		/// </summary>
		/// <value>The artifact identifier.</value>
		public int ArtifactId { get; }

		/// <summary>
		/// Gets the type of the credential.
		/// </summary>
		/// <value>The type of the credential.</value>
		public string CredentialType { get; }

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; }

		/// <summary>
		/// Gets the secret values.
		/// </summary>
		/// <value>The secret values.</value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IReadOnlyDictionary<string, byte[]> SecretValues => this.securedSecrets;

		/// <summary>
		/// Gets the secret value.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>
		/// The value for the specified secret.
		/// </returns>
		internal string GetSecretValue(string key)
		{
			// A missing key returns null instead of throwing. The stored bytes are unprotected
			// again on every call.
			return !this.SecretValues.ContainsKey(key) ? null : this.SecretValues[key].UnprotectData();
		}
	}
}
