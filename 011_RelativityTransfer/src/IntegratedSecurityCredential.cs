using System.Net;

namespace Relativity.Transfer
{
    /// <summary>
    /// Holds the Windows integrated credential.
    /// </summary>
    public class IntegratedSecurityCredential : IHttpCredential
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IntegratedSecurityCredential"/> class.
        /// </summary>
        public IntegratedSecurityCredential()
        {
        }

        /// <inheritdoc />
        public string GetAuthenticationHeader()
        {
            // Empty because authentication comes from the Windows credentials, not from a header.
            return string.Empty;
        }

        /// <inheritdoc />
        public ICredentials CreateCredentials()
        {
            // Uses the identity of the current process or thread.
            return CredentialCache.DefaultCredentials;
        }

        /// <inheritdoc />
        public IHttpCredential DeepCopy()
        {
            // There is no state to copy, so a new instance is equivalent.
            return new IntegratedSecurityCredential();
        }

        /// <inheritdoc />
        public void RefreshCredentials()
        {
            // Integrated security credentials do not need to be refreshed.
        }
    }
}
