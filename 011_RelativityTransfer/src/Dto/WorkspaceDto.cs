/*
 * Describes one workspace as it appears in workspace results, keyed by JSON names that contain
 * spaces, such as "Case Artifact ID".
 */
namespace Relativity.Transfer.Dto
{
    using System.Diagnostics.CodeAnalysis;
    using Newtonsoft.Json;

    [JsonObject(MemberSerialization.OptIn)]
    internal class WorkspaceDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkspaceDto"/> class.
        /// </summary>
        public WorkspaceDto()
        {
            // A zero id and null strings mark a workspace that JSON has not filled yet.
            this.ArtifactId = 0;
            this.DefaultFileLocation = null;
            this.DownloadHandlerUrl = null;
            this.Name = null;
        }

        [JsonProperty(PropertyName = "Case Artifact ID")]
        public int ArtifactId { get; set; }

        [JsonProperty(PropertyName = "Download Handler Application Path")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "The actual value is not a URL.")]
        public string DownloadHandlerUrl { get; set; }

        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Left out of serialized JSON when null. A JSON null on read is ignored and leaves the
        /// null default.
        /// </summary>
        [JsonProperty(PropertyName = "Default File Location", NullValueHandling = NullValueHandling.Ignore)]
        public string DefaultFileLocation { get; set; }
    }
}
