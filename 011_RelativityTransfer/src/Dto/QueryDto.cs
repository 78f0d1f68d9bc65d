namespace Relativity.Transfer.Dto
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;

    /// <summary>
    /// Request body for a server query; the JSON nests the condition and fields under a "query"
    /// key.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    internal class QueryDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QueryDto"/> class.
        /// </summary>
        public QueryDto()
        {
            this.Query = new QueryRefDto();
        }

        [JsonProperty(PropertyName = "query", NullValueHandling = NullValueHandling.Ignore)]
        public QueryRefDto Query { get; set; }

        /// <summary>
        /// Creates a new <see cref="QueryDto"/> instance.
        /// </summary>
        /// <param name="condition">The Relativity search condition to use.</param>
        /// <returns>An instance of the <see cref="QueryDto"/> class.</returns>
        public static QueryDto CreateQuery(string condition)
        {
            // An empty field list becomes "*" in the overload below, so this asks for all fields.
            return CreateQuery(condition, new string[] { });
        }

        /// <summary>
        /// Creates a new <see cref="QueryDto"/> instance.
        /// </summary>
        /// <param name="condition">The Relativity search condition to use.</param>
        /// <param name="fields">The Relativity fields to return.</param>
        /// <returns>An instance of the <see cref="QueryDto"/> class.</returns>
        public static QueryDto CreateQuery(string condition, IEnumerable<string> fields)
        {
            // The condition is wrapped in double quotes, for example Name = 'x' becomes "Name =
            // 'x'".
            NormalizeCondition(ref condition);
            // ToList copies the fields, so adding "*" never changes the caller's collection; a
            // null fields argument throws here.
            List<string> actualFields = fields.ToList();
            if (actualFields.Count == 0)
            {
                actualFields.Add("*");
            }

            return new QueryDto()
            {
                Query = new QueryRefDto()
                {
                    Condition = condition,
                    Fields = actualFields
                }
            };
        }

        /// <summary>
        /// Normalizes the condition.
        /// </summary>
        /// <param name="condition">The condition.</param>
        public static void NormalizeCondition(ref string condition)
        {
            // A null or empty condition is left as it is and is never quoted.
            if (string.IsNullOrEmpty(condition))
            {
                return;
            }

            // Each end is checked separately, so a condition already quoted on one side gets only
            // the missing quote.
            if (!condition.StartsWith("\"", StringComparison.OrdinalIgnoreCase))
            {
                condition = "\"" + condition;
            }

            if (!condition.EndsWith("\"", StringComparison.OrdinalIgnoreCase))
            {
                condition = condition + "\"";
            }
        }
    }
}
