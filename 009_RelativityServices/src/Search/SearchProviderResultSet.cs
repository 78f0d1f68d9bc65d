using System.Collections.Generic;

namespace Relativity.Services.Search
{
    /// <summary>
    /// Description of all search providers installed on a particular Relativity instance.
    /// </summary>
	public class SearchProviderResultSet
	{
        /// <summary>
        /// Gets or Sets a boolean indicator of whether service call was successful.
        /// </summary>
	    public bool Success { get; set; }
        /// <summary>
        /// Gets or Sets any service message from the call (including exception messages).
        /// </summary>
	    public string Message { get; set; }

	    /// <summary>
		/// Gets or sets a collection of search providers.
		/// </summary>
		public List<SearchProvider> SearchProviders { get; set; }

		/// <summary>
		/// Gets or sets a collection of search provider markup objects.
		/// </summary>
		public List<SearchProviderMarkup> MarkupCollection { get; set; }
	}
}
