namespace Relativity.Transfer.Dto
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using Newtonsoft.Json;

    /// <summary>
    /// Represents a Relativity Server Credential.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    internal class CredentialDto
    {
        /// <summary>
        /// Gets or sets the Relativity Artifact ID on the source (Kepler) server
        /// It maps on the A_ARTIFACT_ID in a 'TransferCredential' SQL table.
        /// </summary>
        [JsonProperty(PropertyName = "ArtifactID")]
        public int ArtifactId { get; set; }

        /// <summary>
        /// Gets or sets the Name of the Artifact on the source (Kepler) server.
        /// </summary>
        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the secret values associated with this credential.
        /// </summary>
        [JsonProperty(PropertyName = "SecretValues")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [SuppressMessage(
          "Microsoft.Usage",
          "CA2227:CollectionPropertiesShouldBeReadOnly",
          Justification = "This is required to support serialization.")]
        public Dictionary<string, string> SecretValues { get; set; }

        /// <summary>
        /// Gets or sets the reference to the Credential Type Rel Object.
        /// </summary>
        [JsonProperty(PropertyName = "CredentialType")]
        public CredentialTypeRefDto CredentialType { get; set; }
    }
}
