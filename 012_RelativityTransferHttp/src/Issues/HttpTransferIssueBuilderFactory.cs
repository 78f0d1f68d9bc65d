namespace Relativity.Transfer.Http.Issues
{
    using Relativity.Transfer.Http.Paths;
    using Relativity.Transfer.Paths;

    /// <summary>
    /// Represents HTTP transfer issue builder factory.
    /// </summary>
    internal class HttpTransferIssueBuilderFactory
    {
        private readonly ClientConfiguration configuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpTransferIssueBuilderFactory"/> class.
        /// </summary>
        /// <param name="configuration">The client configuration.</param>
        public HttpTransferIssueBuilderFactory(ClientConfiguration configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// Creates HTTP transfer issue builder instance.
        /// </summary>
        /// <returns>The HTTP transfer issue builder instance.</returns>
        public IHttpTransferIssueBuilder Create()
        {
            // A new resolver and checker are built on every call, so each builder reflects the
            // configuration as it stands at creation time.
            var pathStatusResolver = new PathStatusResolver(this.configuration);
            // The retryable checker and the path status resolver share the same configuration, so
            // retry rules and status mapping stay consistent.
            return new HttpTransferIssueBuilder(new RetryablePathStatusChecker(configuration), new HttpPathStatusResolver(pathStatusResolver));
        }
    }
}
