namespace Relativity.Transfer
{
	using System;
	using System.Diagnostics;
	using System.Globalization;
	using System.Net;
	using System.Text;

	/// <summary>
	/// Represents a basic authentication credential object for HTTP related requests.
	/// </summary>
	public class BasicAuthenticationCredential : IHttpCredential
	{
		/// <summary>
		/// Initializes a new instance of the Relativity.Transfer.BasicAuthenticationCredential class
		/// </summary>
		public BasicAuthenticationCredential() : this(null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the Relativity.Transfer.BasicAuthenticationCredential class
		/// </summary>
		/// <param name="userName">
		/// The account name.
		/// </param>
		/// <param name="password">
		/// The secret password.
		/// </param>
		public BasicAuthenticationCredential(string userName, string password)
		{
			this.UserName = userName;
			this.Password = password;
		}

		/// <summary>
		/// Gets or sets account name.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public string UserName { get; set; }

		/// <summary>
		/// Gets or sets the secret password.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public string Password { get; set; }

		/// <summary>
		/// Gets the header that should be included when HTTP requests are made.
		/// </summary>
		/// <returns>
		/// The value for an HTTP Authentication header.
		/// </returns>
		public string GetAuthenticationHeader()
		{
			// Null user name or password formats as an empty string, so a default-constructed
			// credential yields the encoding of a lone colon.
			string toBeEncoded = string.Format(CultureInfo.InvariantCulture, "{0}:{1}", this.UserName, this.Password);
			// ASCII encoding turns any character outside 7-bit ASCII into '?', so such names or
			// passwords are sent altered.
			return string.Format(
				CultureInfo.InvariantCulture,
				"Basic {0}",
				Convert.ToBase64String(Encoding.ASCII.GetBytes(toBeEncoded)));
		}

		/// <summary>
		/// Creates network credentials from the username and password.
		/// </summary>
		/// <returns>
		/// Basic authentication credentials containing the username and password.
		/// </returns>
		public ICredentials CreateCredentials()
		{
			// Built from the current property values on each call, so later changes to UserName or
			// Password affect only later calls.
			return new NetworkCredential(this.UserName, this.Password);
		}

		/// <summary>
		/// Deeply copies the credential object.
		/// </summary>
		/// <returns>
		/// The copied credential object.
		/// </returns>
		public IHttpCredential DeepCopy()
		{
			// Strings are immutable, so copying the two references gives a copy that later setter
			// calls on either object cannot affect.
			return new BasicAuthenticationCredential(this.UserName, this.Password);
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		public void RefreshCredentials()
		{
			// ignored
		}
	}
}
