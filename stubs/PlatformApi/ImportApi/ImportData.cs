// Stands in for the platform Import API's descriptions of workspaces, object types and fields.
namespace kCura.Relativity.ImportAPI.Data
{
    public class Workspace
    {
        public int ArtifactID { get; set; }
        public string Name { get; set; }
    }

    public class ArtifactType
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    public class Field
    {
        public int ArtifactID { get; set; }
        public string Name { get; set; }
    }
}
