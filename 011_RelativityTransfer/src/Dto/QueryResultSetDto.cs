/*
 * Holds one set of query results, each a QueryResultDto<T>, together with a query token, a total
 * count, a success flag and a message, and builds an error text from that message.
 */
namespace Relativity.Transfer.Dto
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    [JsonObject(MemberSerialization.OptIn)]
    internal class QueryResultSetDto<T>
      where T : class
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResultSetDto{T}"/> class.
        /// </summary>
        public QueryResultSetDto()
        {
            // Token and message start empty rather than null, and Results starts as an empty list.
            // A set that JSON never filled can therefore be iterated and formatted without null
            // checks.
            this.QueryToken = string.Empty;
            this.Message = string.Empty;
            this.Results = new List<QueryResultDto<T>>();
        }

        [JsonProperty(PropertyName = "QueryToken")]
        public string QueryToken { get; set; }

        [JsonProperty(PropertyName = "TotalCount")]
        public int TotalCount { get; set; }

        [JsonProperty(PropertyName = "Success")]
        public bool Success { get; set; }

        [JsonProperty(PropertyName = "Message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "Results", NullValueHandling = NullValueHandling.Ignore)]
        public List<QueryResultDto<T>> Results { get; set; }

        /// <summary>
        /// Creates an exception message.
        /// </summary>
        /// <returns>A message string.</returns>
        public string CreateExceptionMessage()
        {
            // Fills the resource template with the full type name of T and the message, using the
            // current culture. If Message was never set, it is the empty string from the
            // constructor.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                Relativity.Transfer.Resources.CoreStrings.QueryResultErrorMessage, typeof(T).FullName,
                this.Message);
        }
    }
}
