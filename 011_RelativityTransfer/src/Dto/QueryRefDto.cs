/*
 * Holds the condition and field list of one query. Fields is left out of serialized JSON when
 * null, while Condition carries no such setting.
 */
namespace Relativity.Transfer.Dto
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    [JsonObject(MemberSerialization.OptIn)]
    internal class QueryRefDto
    {
        [JsonProperty(PropertyName = "Condition")]
        public string Condition { get; set; }

        [JsonProperty(PropertyName = "Fields", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Fields { get; set; }
    }
}
