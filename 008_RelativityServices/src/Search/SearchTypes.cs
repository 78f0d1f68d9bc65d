namespace Relativity.Services.Search
{
    /// <summary>
    /// Types of different saved searches
    /// </summary>
    public class SearchTypes
    {
        /// <summary>
        /// Keyword search
        /// </summary>
        public const string KEYWORD = "KeywordSearch";
        
        /// <summary>
        /// Analytics search
        /// </summary>
        public const string ANALYTICS = "AnalyticsSearch";

        /// <summary>
        /// dtSearch search
        /// </summary>
        public const string DTSEARCH = "dtSearch";
        
        /// <summary>
        /// Datagrid search
        /// </summary>
        public const string DATAGRID = "DataGridSearch";
    }
}
