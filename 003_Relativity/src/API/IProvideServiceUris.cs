using System;

namespace Relativity.API
{
    /// <summary>
    /// Every URI returned here ends with a "/", so a relative path can be appended to it directly,
    /// and new code should take ServicesMgr values instead.
    /// </summary>
    [Obsolete("This implementation of IProvideServiceUris is no longer supported. " +
              "Please use ServicesMgr values in the constructors.")]
    public interface IProvideServiceUris
    {
        /// <summary>
        /// Used to retrieve the URI to execute operations with the REST interface to Relativity.
        /// </summary>
        /// <returns>Uri object which is ended with a "/" char.</returns>
        Uri RestUri();

        /// <summary>
        /// Used to retrieve the URI to execute operations with the RSAPIUri interface to Relativity.
        /// </summary>
        /// <returns>Uri object which is ended with a "/" char.</returns>
        Uri RSAPIUri();

        /// <summary>
        /// Used to retrieve the URI that is needed when instantiating an endpoint for authenticating against Relativity (either via Claims or Forms tokens).
        /// </summary>
        /// <returns>Uri object which is ended with a "/" char.</returns>
        Uri AuthenticationUri();
    }
}
