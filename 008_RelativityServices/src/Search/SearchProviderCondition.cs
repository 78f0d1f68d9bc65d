namespace Relativity.Services.Search
{
    using Relativity.Services.SearchIndex;


    /// <summary>
    /// A wrapper to contain a string holding conditions for a search against
    /// a search provider, such as an Analytics Index
    /// </summary>
    public class SearchProviderCondition
    {
        /// <summary>
        /// The relativity Analytics Index the search is set to run against.
        /// </summary>
        public SearchIndexRef SearchIndex { get; set; }

        /// <summary>
        /// The query string to send to the search provider.
        /// </summary>
        public string Input { get; set; }
    }
}
