/*
 * Holds one choice value with its object, field, GUID and resolved artifact ID.
 */
namespace MileNix
{
    public class RelativityChoice
    {
        public string ObjectName { get; set; }
        public string FieldName { get; set; }
        public string Value { get; set; }
        public string Guid { get; set; }
        public int ArtifactID { get; set; }
    }
}
