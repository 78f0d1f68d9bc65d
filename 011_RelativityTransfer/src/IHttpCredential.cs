using System.Diagnostics.CodeAnalysis;
using System.Net;

namespace Relativity.Transfer
{
    /// <summary>
    /// The http credential.
    /// </summary>
    public interface IHttpCredential
    {
        /// <summary>
        /// The get authentication header.
        /// </summary>
        /// <returns>The authentication token header.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "A method is more appropriate.")]
        string GetAuthenticationHeader();

        /// <summary>
        /// Creates a new instance of <see cref="ICredentials"/>.
        /// </summary>
        /// <returns>An instance of <see cref="ICredentials"/>.</returns>
        ICredentials CreateCredentials();

        /// <summary>
        /// Clones the existing credential.
        /// </summary>
        /// <returns>Defines a new instance of the credential.</returns>
        IHttpCredential DeepCopy();

        /// <summary>
        /// Refresh current credentials.
        /// </summary>
        void RefreshCredentials();
    }
}
