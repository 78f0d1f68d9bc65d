namespace Relativity.Transfer
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Provides access to detailed information about available configurations for the Transfer Client.
    /// </summary>
    public interface IConfigurationDetail
    {
        /// <summary>
        /// Returns a list of configuration docs.
        /// </summary>
        /// <returns>The configuration docs.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "A method is more appropriate.")]
        IEnumerable<ConfigurationDocItem> GetDocs();
    }
}
