// Stands in for the platform's object store as the Import API and REST see it: workspaces, field values by name, import rows.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using kCura.Relativity.DataReaderClient;
using kCura.Relativity.ImportAPI.Data;
using PlatformApi;

namespace kCura.Relativity.ImportAPI
{
    public static class ImportStore
    {
        public static List<Workspace> Workspaces()
        {
            using (var c = Pg.Open(Pg.InstanceDatabase))
                return Pg.Query(c, "select artifactid, name from eddsdbo.\"case\" order by artifactid").Rows.Cast<DataRow>()
                    .Select(r => new Workspace { ArtifactID = (int)r["artifactid"], Name = (string)r["name"] }).ToList();
        }

        public static List<ArtifactType> ObjectTypes(WorkspaceStore store)
        {
            return Pg.Query(store.Connection, "select descriptorartifacttypeid, name from eddsdbo.objecttype order by name").Rows.Cast<DataRow>()
                .Select(r => new ArtifactType { ID = (int)r["descriptorartifacttypeid"], Name = (string)r["name"] }).ToList();
        }

        /// <summary>
        /// Field values given by field name, turned into column values: a choice by name or artifact
        /// id, an object by its identifier or artifact id. A value for a name that is no field of the
        /// type is refused unless it is empty.
        /// </summary>
        public static Dictionary<WorkspaceStore.FieldInfo, object> ToColumns(WorkspaceStore store, WorkspaceStore.ObjectTypeInfo type, IEnumerable<KeyValuePair<string, object>> values)
        {
            var columns = new Dictionary<WorkspaceStore.FieldInfo, object>();
            foreach (var v in values)
            {
                var field = type.Fields.FirstOrDefault(f => string.Equals(f.Name, v.Key, StringComparison.OrdinalIgnoreCase));
                bool empty = v.Value == null || v.Value is DBNull || (v.Value is string s && s == "");
                if (field == null && !empty)
                    throw new ArgumentException("Field " + v.Key + " does not exist on " + type.Name);
                if (field != null)
                    columns[field] = empty ? DBNull.Value : store.ToColumnValue(field, v.Value, o => 0, o => o.ToString());
            }
            return columns;
        }

        /// <summary>
        /// One import row matched on the identity field: Overlay updates the match, Append creates,
        /// AppendOverlay does whichever applies; a missing match for Overlay, a match for Append or a
        /// repeated identifier is an error for the row.
        /// </summary>
        public static void ImportRow(WorkspaceStore store, WorkspaceStore.ObjectTypeInfo type, WorkspaceStore.FieldInfo identity, string identifier, IEnumerable<KeyValuePair<string, object>> values, OverwriteModeEnum mode)
        {
            List<int> existing = store.SelectObjects(type, identity.Column + " = @p0", identifier).Rows.Cast<DataRow>().Select(r => (int)r["artifactid"]).ToList();
            if (existing.Count > 1)
                throw new ArgumentException("The identifier " + identifier + " is held by " + existing.Count + " " + type.Name + " objects");
            if (existing.Count == 1 && mode == OverwriteModeEnum.Append)
                throw new ArgumentException("A " + type.Name + " with identifier " + identifier + " already exists");
            if (existing.Count == 0 && mode == OverwriteModeEnum.Overlay)
                throw new ArgumentException("No " + type.Name + " with identifier " + identifier + " to overlay");
            var columns = ToColumns(store, type, values);
            if (existing.Count == 1)
                store.UpdateObject(type, existing[0], columns);
            else
                store.InsertObject(type, columns);
        }
    }
}
