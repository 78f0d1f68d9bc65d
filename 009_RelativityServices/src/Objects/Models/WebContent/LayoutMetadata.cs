/*
 * Identifies a layout by its name and its artifact ID.
 */
namespace Relativity.Services.Objects.Models.WebContent
{
    public class LayoutMetadata
    {
        public string Name { get; set; }
        public int ArtifactID { get; set; }
    }
}
