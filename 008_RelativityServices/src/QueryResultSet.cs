using System.Collections.Generic;

namespace Relativity.Services
{
	/// <summary>
	/// Holds the results of a query together with its token and total count.
	/// </summary>
	public class QueryResultSet<T>
	{
		/// <summary>
		/// Token, message and results start empty rather than null; TotalCount is 0 and Success
		/// false until set.
		/// </summary>
		public QueryResultSet()
		{
			this.QueryToken = string.Empty;
			this.Message = string.Empty;
			this.Results = new List<Result<T>>();
		}

		public string QueryToken { get; set; }

		public int TotalCount { get; set; }

		public bool Success { get; set; }

		public string Message { get; set; }

		public List<Result<T>> Results { get; set; }
	}
}
