namespace Relativity.API
{
    using System;

    /// <summary>
    /// Provides a collection of core Relativity services.
    /// </summary>
    public interface IServicesMgr
    {
        /// <summary>
        /// Gets the base URI for the Relativity services. This URI does not point to a specific service. Rather, the caller can then call 
        /// concatenate a service name to the end of the returned URI.
        /// </summary>
        System.Uri GetServicesURL();

        /// <summary>
        /// Generates a service proxy for use.
        /// </summary>
        /// <typeparam name="T">The type of proxy to generate.</typeparam>
        /// <param name="ident">
        /// The execution context identity for which the service proxy should be instantiated. Use <see cref="Relativity.API.ExecutionIdentity.System"/> 
        /// unless otherwise instructed.
        /// </param>
        /// <returns>An instance of the generated service proxy.</returns>
        T CreateProxy<T>(ExecutionIdentity ident) where T:IDisposable;

        /// <summary>
        /// Gets the URL to the REST services.
        /// </summary>
        /// <returns>A <see cref="Uri"/> of the base URL for all of the REST services.</returns>
        Uri GetRESTServiceUrl();
    }
}
