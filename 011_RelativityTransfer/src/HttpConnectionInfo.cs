using System;
using System.Diagnostics;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents an object used to differentiate from objects and properties related to <see cref="RestClient"/>
	/// </summary>
	public class HttpConnectionInfo
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpConnectionInfo"/> class.
		/// </summary>
		public HttpConnectionInfo()
		{
			// An instance made this way has neither a credential nor a host; callers must set both
			// before making a request.
			Credential = null;
			Host = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpConnectionInfo"/> class from <paramref name="connectionInfo"/>.
		/// </summary>
		/// <param name="connectionInfo">
		/// The Relativity connection information.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="connectionInfo"/> is <see langword="null"/>.
		/// </exception>
		public HttpConnectionInfo(RelativityConnectionInfo connectionInfo)
		{
			if (connectionInfo == null)
			{
				throw new ArgumentNullException(nameof(connectionInfo));
			}

			// Both values are copied as references from the Relativity connection, not cloned, and
			// neither one is null-checked here.
			Credential = connectionInfo.Credential;
			Host = connectionInfo.Host;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpConnectionInfo"/> class.
		/// </summary>
		/// <param name="host">
		/// The location of the host.
		/// </param>
		/// <param name="credential">
		/// The user credential.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="host"/> is <see langword="null"/> or <paramref name="credential"/> is <see langword="null"/>.
		/// </exception>
		public HttpConnectionInfo(Uri host, IHttpCredential credential)
		{
			if (host == null)
			{
				throw new ArgumentNullException(nameof(host));
			}

			if (credential == null)
			{
				throw new ArgumentNullException(nameof(credential));
			}

			// Unlike the Relativity-based constructor, this one refuses a null host or credential.
			Host = host;
			Credential = credential;
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the credential used to authorize HTTP requests.
		/// </summary>
		/// <value>
		/// The credential used to authorize HTTP requests.
		/// </value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IHttpCredential Credential { get; set; }

		/// <summary>
		/// Gets or sets the host URI.
		/// </summary>
		/// <value>
		/// The host URI.
		/// </value>
		public Uri Host { get; set; }

		#endregion //Properties
	}
}
