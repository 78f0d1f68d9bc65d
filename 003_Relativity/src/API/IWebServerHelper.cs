using System;

namespace Relativity.API
{
    /// <summary>
    /// Provides information about the web server for which this request was made.
    /// </summary>
    public interface IWebServerHelper
    {
        /// <summary>
        /// Gets the application root for the web server for which this application is contained within.
        /// </summary>
        string ApplicationRoot { get; }

        /// <summary>
        /// Gets an internal <see cref="Uri"/> for which this application is executing.
        /// </summary>
        /// <param name="requestUri">The <see cref="Uri"/> for the application currently executing.</param>
        /// <param name="protocol">The protocol to construct the <see cref="Uri"/>, such as "https".</param>
        /// <param name="path">The path to construct the <see cref="Uri"/>.</param>
        /// <returns>A <see cref="Uri"/> reflecting the web servers internal URI.</returns>
        Uri GetInternalUri(Uri requestUri, string protocol, string path);

        /// <summary>
        /// Gets an internal <see cref="Uri"/> for which this application is executing.
        /// </summary>
        /// <param name="requestUri">The <see cref="Uri"/> for the application currently executing.</param>
        /// <param name="protocol">The protocol to construct the <see cref="Uri"/>, such as "https".</param>
        /// <param name="path">The path to construct the <see cref="Uri"/>.</param>
        /// <param name="queryString">The query string that should be associcated with the <see cref="Uri"/>.</param>
        /// <returns>A <see cref="Uri"/> reflecting the web servers internal URI.</returns>
        Uri GetInternalUri(Uri requestUri, string protocol, string path, string queryString);

        /// <summary>
        /// Gets an external <see cref="Uri"/> for which this application is executing.
        /// </summary>
        /// <param name="requestUri">The <see cref="Uri"/> for the application currently executing.</param>
        /// <param name="protocol">The protocol to construct the <see cref="Uri"/>, such as "https".</param>
        /// <param name="path">The path to construct the <see cref="Uri"/>.</param>
        /// <returns>A <see cref="Uri"/> reflecting the web servers external URI.</returns>
        Uri GetExternalUri(Uri requestUri, string protocol, string path);

        /// <summary>
        /// Gets an external <see cref="Uri"/> for which this application is executing.
        /// </summary>
        /// <param name="requestUri">The <see cref="Uri"/> for the application currently executing.</param>
        /// <param name="protocol">The protocol to construct the <see cref="Uri"/>, such as "https".</param>
        /// <param name="path">The path to construct the <see cref="Uri"/>.</param>
        /// <param name="queryString">The query string that should be associcated with the <see cref="Uri"/>.</param>
        /// <returns>A <see cref="Uri"/> reflecting the web servers external URI.</returns>
        Uri GetExternalUri(Uri requestUri, string protocol, string path, string queryString);
    }
}
