/*
 * Holds one response of workspace results: the workspaces it carries, the count returned and the
 * total count reported.
 */
namespace Relativity.Transfer.Dto
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Newtonsoft.Json;

    [JsonObject(MemberSerialization.OptIn)]
    internal class WorkspaceResultsDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkspaceResultsDto"/> class.
        /// </summary>
        public WorkspaceResultsDto()
        {
            // Results starts as an empty list so it can be read before JSON fills it. A JSON null
            // for Results is ignored and keeps this list.
            this.Results = new List<WorkspaceDto>();
            this.ResultCount = 0;
            this.TotalResultCount = 0;
        }

        /// <summary>
        /// Both counts are taken from the JSON as they are. The code never compares them with
        /// Results.Count.
        /// </summary>
        [JsonProperty(PropertyName = "TotalResultCount")]
        public int TotalResultCount { get; set; }

        [JsonProperty(PropertyName = "ResultCount")]
        public int ResultCount { get; set; }

        [JsonProperty(PropertyName = "Results", NullValueHandling = NullValueHandling.Ignore)]
        [SuppressMessage(
            "Microsoft.Performance",
            "CA1819:PropertiesShouldNotReturnArrays",
            Justification = "This is required to support the data contract.")]
        public List<WorkspaceDto> Results { get; set; }
    }
}
