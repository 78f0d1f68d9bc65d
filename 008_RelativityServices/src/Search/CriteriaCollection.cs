using System.Collections.Generic;

namespace Relativity.Services.Search
{
    /// <summary>
    /// A collection of Criteria objects
    /// </summary>
    public class CriteriaCollection : CriteriaBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CriteriaCollection()
        {
            // The list starts empty, not null, so conditions can be added at once; callers that
            // set it to null get an empty search instead.
            Conditions = new List<CriteriaBase>();
        }
        /// <summary>
        /// Represents the collection of Criteria. 
        /// Set to null for an empty search.
        /// </summary>
        public List<CriteriaBase> Conditions { get; set; }

        /// <summary>
        /// The type of operator to use between conditions.
        /// </summary>
        public BooleanOperatorEnum BooleanOperator { get; set; }
    }
}
