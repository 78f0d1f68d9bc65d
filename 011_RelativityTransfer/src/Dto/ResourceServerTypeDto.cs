namespace Relativity.Transfer.Dto
{
    using Newtonsoft.Json;

    /// <summary>
    /// Represents a Relativity Server Type Artifact.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    internal class ResourceServerTypeDto
    {
        /// <summary>
        /// Gets or sets the Relativity Artifact ID on the source (Kepler) server
        /// It maps on the A_ARTIFACT_ID in a 'ServerType' SQL table
        /// </summary>
        [JsonProperty(PropertyName = "ArtifactID")]
        public int ArtifactId { get; set; }

        /// <summary>
        /// Gets or sets the Name of the Artifact on the source (Kepler) server
        /// </summary>
        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Server Type For the Workspace. This can either be Fileshare or Web.
        /// </summary>
        [JsonProperty(PropertyName = "ServerType", NullValueHandling = NullValueHandling.Ignore)]
        public ResourceServerTypeRefDto ServerType { get; set; }
    }
}
