/*
 * Maps a TransferPath to and from a JSON shape with kebab-case property names. ConvertToDto and
 * ConvertToPath copy the same nine members field by field. The only value that changes on the way
 * is Tag: ConvertToDto stores its ToString text, and ConvertToPath assigns that string back.
 * Whatever Tag held before a round trip therefore comes back as its text.
 */
namespace Relativity.Transfer.Dto
{
    using Newtonsoft.Json;

    /// <summary>
    /// IsReference = false keeps Json.NET from writing $id and $ref reference metadata for this
    /// object.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, IsReference = false)]
    internal class TransferPathDto
    {
        /// <summary>
        /// The defaults describe an empty upload path: zero bytes and order, no attributes, and
        /// null strings and source id.
        /// </summary>
        public TransferPathDto()
        {
            this.Bytes = 0;
            this.Direction = TransferDirection.Upload;
            this.Order = 0;
            this.PathAttributes = TransferPathAttributes.None;
            this.SourcePath = null;
            this.SourcePathId = null;
            this.Tag = null;
            this.TargetFileName = null;
            this.TargetPath = null;
        }

        [JsonProperty(PropertyName = "bytes")]
        public long Bytes { get; set; }

        [JsonProperty(PropertyName = "direction")]
        public TransferDirection Direction { get; set; }

        [JsonProperty(PropertyName = "order")]
        public int Order { get; set; }

        [JsonProperty(PropertyName = "path-attributes")]
        public TransferPathAttributes PathAttributes { get; set; }

        [JsonProperty(PropertyName = "source-path")]
        public string SourcePath { get; set; }

        /// <summary>
        /// Nullable, so a path without a source id serializes as null rather than as zero.
        /// </summary>
        [JsonProperty(PropertyName = "source-path-id")]
        public long? SourcePathId { get; set; }

        [JsonProperty(PropertyName = "tag")]
        public string Tag { get; set; }

        [JsonProperty(PropertyName = "target-path")]
        public string TargetPath { get; set; }

        [JsonProperty(PropertyName = "target-filename")]
        public string TargetFileName { get; set; }

        /// <summary>
        /// Creates a <see cref="TransferPathDto"/>.
        /// </summary>
        /// <param name="path">The <see cref="TransferPath"/> to convert.</param>
        /// <returns>An instance of the <see cref="TransferPathDto"/>.</returns>
        public static TransferPathDto ConvertToDto(TransferPath path)
        {
            // Dereferences path without a check, so a null argument throws NullReferenceException.
            // Tag becomes null when the source tag is null and its ToString text otherwise.
            return new TransferPathDto()
            {
                Bytes = path.Bytes,
                Direction = path.Direction,
                Order = path.Order,
                PathAttributes = path.PathAttributes,
                SourcePath = path.SourcePath,
                SourcePathId = path.SourcePathId,
                Tag = path.Tag?.ToString(),
                TargetFileName = path.TargetFileName,
                TargetPath = path.TargetPath
            };
        }

        /// <summary>
        /// Creates a new <see cref="TransferPath"/>.
        /// </summary>
        /// <param name="dto">The DTO object to convert.</param>
        /// <returns>An instance of the <see cref="TransferPath"/>.</returns>
        public static TransferPath ConvertToPath(TransferPathDto dto)
        {
            // Dereferences dto without a check. The string Tag is assigned as is, so a tag that
            // went through ConvertToDto comes back as text rather than as its earlier object.
            return new TransferPath()
            {
                Bytes = dto.Bytes,
                Direction = dto.Direction,
                Order = dto.Order,
                PathAttributes = dto.PathAttributes,
                SourcePath = dto.SourcePath,
                SourcePathId = dto.SourcePathId,
                Tag = dto.Tag,
                TargetFileName = dto.TargetFileName,
                TargetPath = dto.TargetPath
            };
        }
    }
}
