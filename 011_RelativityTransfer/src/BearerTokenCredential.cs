namespace Relativity.Transfer
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Net;

	/// <summary>
	/// Represents a "Bearer" token credential of the form "Bearer &lt;token goes here&gt;" for HTTP requests. 
	/// </summary>
	public class BearerTokenCredential : IHttpCredential
	{
		// User name required for OAuth2 tokens as described in https://www.ietf.org/rfc/rfc2617.txt
		// We are using a dummy name that will never resolve to a real Relativity user.
		public const string OAuth2UserName = "XxX_BearerTokenCredentials_XxX";
		private readonly IAuthenticationTokenProvider authTokenProvider;

		/// <summary>
		/// Initializes a new instance of the <see cref="BearerTokenCredential"/> class.
		/// </summary>
		/// <param name="token">
		/// The short lived bearer token.
		/// </param>
		public BearerTokenCredential(string token) : this(token, new NullAuthTokenProvider())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BearerTokenCredential"/> class.
		/// </summary>
		/// <param name="token">
		/// The short lived bearer token.
		/// </param>
		/// <param name="authTokenProvider">
		/// The <see cref="IAuthenticationTokenProvider"/> to use for requesting new tokens.
		/// </param>
		public BearerTokenCredential(string token, IAuthenticationTokenProvider authTokenProvider)
		{
			// The provider is kept for the lifetime of the credential and is shared, not cloned,
			// by DeepCopy.
			this.authTokenProvider = authTokenProvider;
			Token = token;
		}

		/// <inheritdoc />
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public string Token { get; set; }

		/// <inheritdoc />
		[SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers", Justification = ".NET Framework v4.")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)", Justification = "There is only the invariant.")]
		public string GetAuthenticationHeader()
		{
			// Invariant culture keeps the header text independent of the thread culture; a null
			// token yields "Bearer " with nothing after it.
			return string.Format(CultureInfo.InvariantCulture, "Bearer {0}", Token);
		}

		/// <inheritdoc />
		public ICredentials CreateCredentials()
		{
			// A fixed user name is paired with the token because NetworkCredential needs a user
			// name even though only the token carries identity.
			return new NetworkCredential(OAuth2UserName, Token);
		}

		/// <inheritdoc />
		public IHttpCredential DeepCopy()
		{
			// The copy holds the current token value, so a later refresh on one instance does not
			// change the other.
			return new BearerTokenCredential(Token, authTokenProvider);
		}

		/// <inheritdoc />
		public void RefreshCredentials()
		{
			// Bearer credentials are short lived by design, so a new token is requested from the provider
			// and only replaces the current token when one is returned.
			var token = authTokenProvider.GenerateToken();

			// A null or empty result leaves the previous token in place rather than clearing it.
			if (!string.IsNullOrEmpty(token))
			{
				Token = token;
			}
		}
	}
}
