/*
 * Wraps one query result: the returned artifact of type T, a success flag, a message and a list of
 * warnings.
 */
namespace Relativity.Transfer.Dto
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Newtonsoft.Json;

    [JsonObject(MemberSerialization.OptIn)]
    public class QueryResultDto<T>
       where T : class
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResultDto{T}"/> class.
        /// </summary>
        public QueryResultDto()
        {
            // Artifact starts null and, with NullValueHandling.Ignore, is left out of serialized
            // JSON until set. Success starts false, so a result reports failure unless something
            // marks it otherwise.
            this.Artifact = null;
            this.Message = string.Empty;
            this.Success = false;
            // WarningMessages starts as an empty list so callers can add to it without a null
            // check. A JSON null for this key is ignored on read, which keeps the empty list.
            this.WarningMessages = new List<string>();
        }

        [JsonProperty(PropertyName = "Artifact", NullValueHandling = NullValueHandling.Ignore)]
        public T Artifact { get; set; }

        [JsonProperty(PropertyName = "Message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "Success")]
        public bool Success { get; set; }

        [JsonProperty(PropertyName = "WarningMessages", NullValueHandling = NullValueHandling.Ignore)]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "This is required for JSON serialization.")]
        [SuppressMessage(
          "Microsoft.Usage",
          "CA2227:CollectionPropertiesShouldBeReadOnly",
          Justification = "This is required for JSON serialization.")]
        public List<string> WarningMessages { get; set; }
    }
}
