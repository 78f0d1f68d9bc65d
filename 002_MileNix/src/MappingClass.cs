/*
 * Holds one column mapping as settable strings: a source table, column and type, paired with a
 * target field, object and type.
 */
namespace MileNix
{
    public class MappingClass
    {
        public string OriginalTableName { get; set; }
        public string OriginalColumnName { get; set; }
        public string RelativityFieldName { get; set; }
        public string RelativityObjectName { get; set; }
        public  string OriginalColumnType { get; set; }
        public string RelativityColumnType { get; set; }
    }
}
