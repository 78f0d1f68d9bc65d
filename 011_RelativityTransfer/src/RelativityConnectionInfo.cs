namespace Relativity.Transfer
{
    using System;

#pragma warning disable 618 // Ignore Obsolete warning in this class only
    /// <summary>
    /// Represents a Relativity's connection info. 
    /// </summary>
    /// <remarks>
    /// This implementation doesn't belong to TAPI itself. It just serves as TAPI-client's DTO, so it's easier to
    /// autodeserialize it from the JSON used to initialize such an object with.
    /// </remarks>
    public sealed class RelativityConnectionInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RelativityConnectionInfo" /> class.
        /// </summary>
        public RelativityConnectionInfo()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelativityConnectionInfo" /> class.
        /// </summary>
        /// <param name="host">The initial <see cref="Host"/> property.</param>
        /// <param name="credential">The initial <see cref="Credential"/> property.</param>
        public RelativityConnectionInfo(Uri host, IHttpCredential credential)
            : this(host, credential, Workspace.AdminWorkspaceId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelativityConnectionInfo" /> class.
        /// </summary>
        /// <param name="host">The initial <see cref="Host"/> property.</param>
        /// <param name="credential">The initial <see cref="Credential"/> property.</param>
        /// <param name="workspaceId">The initial <see cref="WorkspaceId"/> property.</param>
        public RelativityConnectionInfo(Uri host, IHttpCredential credential, int workspaceId)
            : this(host, credential, workspaceId, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelativityConnectionInfo" /> class.
        /// </summary>
        /// <param name="host">The initial <see cref="Host"/> property.</param>
        /// <param name="credential">The initial <see cref="Credential"/> property.</param>
        /// <param name="workspaceId">The initial <see cref="WorkspaceId"/> property.</param>
        /// <param name="webApiServiceUrl">The initial <see cref="WebApiServiceUrl"/> property.</param>
        public RelativityConnectionInfo(Uri host, IHttpCredential credential, int workspaceId, Uri webApiServiceUrl)
            : this(host, credential, workspaceId, webApiServiceUrl, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelativityConnectionInfo" /> class.
        /// </summary>
        /// <param name="host">The initial <see cref="Host"/> property.</param>
        /// <param name="credential">The initial <see cref="Credential"/> property.</param>
        /// <param name="workspaceId">The initial <see cref="WorkspaceId"/> property.</param>
        /// <param name="webApiServiceUrl">The initial <see cref="WebApiServiceUrl"/> property.</param>
        /// <param name="webApiServiceCredential">The initial <see cref="WebApiServiceCredential"/> property.</param>
        public RelativityConnectionInfo(Uri host, IHttpCredential credential, int workspaceId, Uri webApiServiceUrl, IHttpCredential webApiServiceCredential)
        {
            // Values are stored as given, with no validation, and any of them may be null.
            // Constructors that omit workspaceId pass -1, and omitted URIs and credentials stay
            // null. As a result, the parameterless form used for JSON deserialization starts with
            // every member unset.
            this.Host = host;
            this.Credential = credential;
            this.WebApiServiceCredential = webApiServiceCredential;
            this.WebApiServiceUrl = webApiServiceUrl;
            this.WorkspaceId = workspaceId;
        }

        /// <summary>
        /// Gets or sets relativity authentication credentials.
        /// </summary>
        public IHttpCredential Credential { get; set; }

        /// <summary>
        /// Gets or sets the Relativity base URI.
        /// </summary>
        public Uri Host { get; set; }

        /// <summary>
        /// Gets or sets relativity webapi authentication credentials.
        /// </summary>
        public IHttpCredential WebApiServiceCredential { get; set; }

        /// <summary>
        /// Gets or sets the Relativity WebApi service URI.
        /// </summary>
        public Uri WebApiServiceUrl { get; set; }

        /// <summary>
        /// Gets or sets the workspace ID for the transfer.
        /// </summary>
        public int WorkspaceId { get; set; }

        /// <summary>
        /// Creates a deep copy of this instance of <see cref="RelativityConnectionInfo"/> object.
        /// </summary>
        /// <returns>
        /// A new, and deep copy of <see cref="RelativityConnectionInfo" />.
        /// </returns>
        public RelativityConnectionInfo DeepCopy()
        {
            // Each URI is rebuilt from its string form, so the copy holds new Uri objects. Each
            // credential goes through its own DeepCopy. Null members stay null, and WorkspaceId is
            // a value type, so it is copied directly.
            return new RelativityConnectionInfo(
                this.Host != null ? new Uri(this.Host.ToString()) : null,
                this.Credential != null ? this.Credential.DeepCopy() : null,
                WorkspaceId,
                WebApiServiceUrl != null ? new Uri(this.WebApiServiceUrl.ToString()) : null,
                this.WebApiServiceCredential != null ? this.WebApiServiceCredential.DeepCopy() : null);
        }
    }
#pragma warning restore 618
}
