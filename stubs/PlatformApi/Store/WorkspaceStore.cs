// Stands in for the platform's object store: object types, fields, choices and objects in a workspace database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Npgsql;

namespace PlatformApi
{
    /// <summary>
    /// Reads the catalog a workspace got at install (eddsdbo.objecttype/field/choice/tab) and
    /// creates, reads and deletes objects in their tables (eddsdbo.&lt;object name&gt;).
    /// </summary>
    public class WorkspaceStore : IDisposable
    {
        public class FieldInfo
        {
            public int ArtifactID; public int ObjectArtifactTypeID; public string Name; public string Column;
            public string Type; public Guid? Guid; public bool IsIdentifier; public int? AssociativeArtifactTypeID; public int? ChoiceTypeID;
        }

        public class ObjectTypeInfo
        {
            public int ArtifactID; public int ArtifactTypeID; public string Name; public Guid? Guid; public string Table;
            public List<FieldInfo> Fields;
            public FieldInfo Identifier => Fields.FirstOrDefault(f => f.IsIdentifier);
        }

        public int WorkspaceId { get; }
        public NpgsqlConnection Connection { get; }

        public WorkspaceStore(int workspaceId)
        {
            WorkspaceId = workspaceId;
            Connection = Pg.Open(Pg.WorkspaceDatabase(workspaceId));
        }

        public void Dispose() => Connection.Dispose();

        public int NextArtifactId() => Convert.ToInt32(Pg.Scalar(Connection, "select nextval('eddsdbo.artifactid_seq')"));

        static FieldInfo ToField(DataRow r) => new FieldInfo
        {
            ArtifactID = (int)r["artifactid"], ObjectArtifactTypeID = (int)r["objecttypeartifacttypeid"], Name = (string)r["name"],
            Column = (string)r["columnname"], Type = (string)r["fieldtype"], Guid = r["guid"] as Guid?, IsIdentifier = (bool)r["isidentifier"],
            AssociativeArtifactTypeID = r["associativeartifacttypeid"] as int?, ChoiceTypeID = r["choicetypeid"] as int?
        };

        /// <summary>Fields matching the condition on eddsdbo.field (alias f), e.g. "f.name = @p0".</summary>
        public List<FieldInfo> FindFields(string where, params object[] values) =>
            Pg.Query(Connection, "select f.* from eddsdbo.field f where " + where + " order by f.artifactid", values)
              .Rows.Cast<DataRow>().Select(ToField).ToList();

        ObjectTypeInfo FindObjectType(string where, object value)
        {
            DataTable t = Pg.Query(Connection, "select * from eddsdbo.objecttype where " + where, value);
            if (t.Rows.Count == 0)
                return null;
            DataRow r = t.Rows[0];
            var o = new ObjectTypeInfo
            {
                ArtifactID = (int)r["artifactid"], ArtifactTypeID = (int)r["descriptorartifacttypeid"], Name = (string)r["name"],
                Guid = r["guid"] as Guid?, Table = (string)r["tablename"]
            };
            o.Fields = FindFields("f.objecttypeartifacttypeid = @p0", o.ArtifactTypeID);
            return o;
        }

        public ObjectTypeInfo ObjectType(Guid guid) => FindObjectType("guid = @p0", guid);
        public ObjectTypeInfo ObjectType(string name) => FindObjectType("name = @p0", name);
        public ObjectTypeInfo ObjectType(int artifactTypeId) => FindObjectType("descriptorartifacttypeid = @p0", artifactTypeId);

        /// <summary>The choices of a choice type, in their order.</summary>
        public DataTable Choices(int choiceTypeId) =>
            Pg.Query(Connection, "select * from eddsdbo.choice where choicetypeid = @p0 order by \"order\", artifactid", choiceTypeId);

        public string ChoiceName(int choiceArtifactId) =>
            (string)Pg.Scalar(Connection, "select name from eddsdbo.choice where artifactid = @p0", choiceArtifactId);

        public int CreateChoice(int choiceTypeId, string name, int? order, int? highlightStyleId)
        {
            int id = NextArtifactId();
            Pg.Execute(Connection, "insert into eddsdbo.choice values (@p0, @p1, @p2, @p3, @p4, null)", id, choiceTypeId, name, order, highlightStyleId);
            return id;
        }

        /// <summary>
        /// Turns a value given for a field into what its column holds: a choice or object artifact id
        /// (given as id, as an object with an ArtifactID or as a name), 0/1 for Yes/No, a date, a number or text.
        /// </summary>
        public object ToColumnValue(FieldInfo f, object value, Func<object, int> artifactIdOf, Func<object, string> nameOf)
        {
            if (value == null || value == DBNull.Value)
                return DBNull.Value;
            switch (f.Type)
            {
                case "Single Choice":
                {
                    int id = value is int i ? i : artifactIdOf(value);
                    string name = value is string s ? s : nameOf(value);
                    object found = id > 0
                        ? Pg.Scalar(Connection, "select artifactid from eddsdbo.choice where choicetypeid = @p0 and artifactid = @p1", f.ChoiceTypeID, id)
                        : Pg.Scalar(Connection, "select artifactid from eddsdbo.choice where choicetypeid = @p0 and name = @p1", f.ChoiceTypeID, name ?? "");
                    if (found == null)
                        throw new ArgumentException("Field " + f.Name + ": no such choice " + (id > 0 ? id.ToString() : name));
                    return found;
                }
                case "Single Object":
                {
                    int id = value is int i ? i : artifactIdOf(value);
                    if (id > 0)
                        return id;
                    ObjectTypeInfo target = ObjectType(f.AssociativeArtifactTypeID ?? 0);
                    object found = Pg.Scalar(Connection, "select artifactid from eddsdbo." + target.Table + " where \"" + target.Identifier.Column + "\" = @p0", value.ToString());
                    if (found == null)
                        throw new ArgumentException("Field " + f.Name + ": no " + target.Name + " named " + value);
                    return found;
                }
                case "Whole Number": return Convert.ToInt32(value);
                case "Decimal": return Convert.ToDecimal(value);
                case "Yes/No":
                    return (short)(value is string b ? (b == "1" || b.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0)
                        : Convert.ToBoolean(value) ? 1 : 0);
                case "Date": return Convert.ToDateTime(value);
                default: return value.ToString();
            }
        }

        /// <summary>Inserts an object with the given column values (already converted); returns its artifact id.</summary>
        public int InsertObject(ObjectTypeInfo type, IDictionary<FieldInfo, object> values)
        {
            int id = NextArtifactId();
            var cols = new List<string> { "artifactid" };
            var vals = new List<object> { id };
            foreach (var kv in values)
            {
                cols.Add("\"" + kv.Key.Column + "\"");
                vals.Add(kv.Value);
            }
            Pg.Execute(Connection, "insert into eddsdbo." + type.Table + " (" + string.Join(", ", cols) + ") values ("
                + string.Join(", ", cols.Select((c, i) => "@p" + i)) + ")", vals.ToArray());
            return id;
        }

        /// <summary>Updates the given columns (already converted) of one object.</summary>
        public void UpdateObject(ObjectTypeInfo type, int artifactId, IDictionary<FieldInfo, object> values)
        {
            if (values.Count == 0)
                return;
            var vals = values.Values.ToList();
            vals.Add(artifactId);
            Pg.Execute(Connection, "update eddsdbo." + type.Table + " set "
                + string.Join(", ", values.Keys.Select((f, i) => "\"" + f.Column + "\" = @p" + i)) + " where artifactid = @p" + values.Count, vals.ToArray());
        }

        /// <summary>Rows of an object table matching a condition ("true" for all), ordered by artifact id.</summary>
        public DataTable SelectObjects(ObjectTypeInfo type, string where, params object[] values) =>
            Pg.Query(Connection, "select * from eddsdbo." + type.Table + " where " + where + " order by artifactid", values);

        /// <summary>
        /// Deletes objects of a type. Objects of other types that point at them through a single
        /// object field are deleted first when cascading; otherwise they make the delete fail.
        /// </summary>
        public void DeleteObjects(ObjectTypeInfo type, IList<int> ids, bool cascade)
        {
            if (ids.Count == 0)
                return;
            foreach (FieldInfo f in FindFields("f.associativeartifacttypeid = @p0", type.ArtifactTypeID))
            {
                ObjectTypeInfo child = ObjectType(f.ObjectArtifactTypeID);
                List<int> childIds = SelectObjects(child, "\"" + f.Column + "\" = any(@p0)", ids.ToArray())
                    .Rows.Cast<DataRow>().Select(r => (int)r["artifactid"]).ToList();
                if (childIds.Count > 0 && !cascade)
                    throw new InvalidOperationException(childIds.Count + " " + child.Name + " objects refer to the objects to delete");
                if (child.ArtifactTypeID != type.ArtifactTypeID)
                    DeleteObjects(child, childIds, cascade);
            }
            Pg.Execute(Connection, "delete from eddsdbo." + type.Table + " where artifactid = any(@p0)", ids.ToArray());
        }
    }
}
