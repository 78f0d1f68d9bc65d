namespace Relativity.Transfer.Dto
{
    using Newtonsoft.Json;

    /// <summary>
    /// Represents a Relativity Resource Pool Artifact.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    internal class ResourcePoolDto
    {
        /// <summary>
        /// Gets or sets the Relativity Artifact ID on the source (Kepler) server
        /// It maps on the A_ARTIFACT_ID in a 'ResourcePool' SQL table
        /// </summary>
        [JsonProperty(PropertyName = "ArtifactID")]
        public int ArtifactId { get; set; }

        /// <summary>
        /// Gets or sets the Name of the Artifact on the source (Kepler) server
        /// </summary>
        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }
    }
}
