using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Relativity.Services.ChoiceQuery
{
	using System.Collections.Generic;
	using Relativity.Services.ChoiceQuery;

	/// <summary>
	/// Query With Limit For UI Check Result.
	/// </summary>
	// Cannot be data contract because it will trigger generation of proxy (Relativity.Services.dll)
	public class QueryWithLimitForUICheckResult 
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="QueryWithLimitForUICheckResult"/> class.
		/// </summary>
		public QueryWithLimitForUICheckResult()
		{
			// Starts as an empty list so callers can append without a null check.
			this.Choices = new List<Choice>();
		}

		/// <summary>
        /// Gets query results.
        /// </summary>
		public IList<Choice> Choices 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether a user should switch to code/folder based tree since choices query resultset size is greater than maximum size allowed for AJAX query.
        /// </summary>
        /// <devdoc>This flag will be regardless of the size of the catalog query with limit in ^READ_ALL, otherwise it's meaningless to do that check again in ^MOCK_COUNT if UI already had all these ArtifactIDs.</devdoc>
        public bool LimitForUIExceeded 
        {
            get;
            set;
        }
    }
}
