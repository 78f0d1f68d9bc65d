namespace Relativity.Services.Search
{
    /// <summary>
    /// Criteria base to specify AND | OR operators to CriteriaCollections inner classes
    /// </summary>
    public class CriteriaBase 
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CriteriaBase()
        {
        }
    }
}
