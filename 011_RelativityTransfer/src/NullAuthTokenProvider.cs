namespace Relativity.Transfer
{
    /// <summary>
    /// Represents a service that generates an empty string token.
    /// </summary>
    internal class NullAuthTokenProvider : IAuthenticationTokenProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NullAuthTokenProvider"/> class.
        /// </summary>
        public NullAuthTokenProvider()
        {
        }

        /// <inheritdoc />
        public string GenerateToken()
        {
            // Always empty; no token is ever produced.
            return string.Empty;
        }
    }
}
