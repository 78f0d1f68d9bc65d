// Stands in for the platform's RSAPI repositories (kCura.Relativity.Client.Repositories) over the workspace databases.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using kCura.Relativity.Client.DTOs;
using PlatformApi;
using Field = kCura.Relativity.Client.DTOs.Field;

namespace kCura.Relativity.Client.Repositories
{
    public class RepositoryGroup
    {
        internal RepositoryGroup(IRSAPIClient client)
        {
            RDO = new RDORepository(client);
            Workspace = new WorkspaceRepository(client);
            RelativityApplication = new RelativityApplicationRepository(client);
            Field = new FieldRepository(client);
            Choice = new ChoiceRepository(client);
            ObjectType = new ObjectTypeRepository(client);
        }

        public RDORepository RDO { get; }
        public WorkspaceRepository Workspace { get; }
        public RelativityApplicationRepository RelativityApplication { get; }
        public FieldRepository Field { get; }
        public ChoiceRepository Choice { get; }
        public ObjectTypeRepository ObjectType { get; }
    }

    public abstract class Repository
    {
        readonly IRSAPIClient client;

        protected Repository(IRSAPIClient client) { this.client = client; }

        protected int WorkspaceID => client.APIOptions.WorkspaceID;

        /// <summary>Opens the current workspace; the instance level (-1) has no objects.</summary>
        protected WorkspaceStore OpenWorkspace()
        {
            if (WorkspaceID == -1)
                throw new APIException("This call needs a workspace; APIOptions.WorkspaceID is -1");
            return new WorkspaceStore(WorkspaceID);
        }

        /// <summary>The SQL condition for a query condition; columns(field name) gives the column or null.</summary>
        protected static string Where(Condition condition, Func<string, string> columns, List<object> values)
        {
            if (condition == null)
                return "true";
            string column = columns(condition.Field) ?? throw new APIException("Unknown field in condition: " + condition.Field);
            // Only a single text or whole-number condition becomes SQL here; any other condition
            // kind, such as the real RSAPI's CompositeCondition, throws APIException.
            switch (condition)
            {
                case TextCondition t:
                    values.Add(t.Value);
                    return column + " = @p" + (values.Count - 1);
                case WholeNumberCondition w when w.Operator == NumericConditionEnum.IsSet:
                    return column + " is not null";
                case WholeNumberCondition w:
                    values.Add(w.Value);
                    return column + " = @p" + (values.Count - 1);
                default:
                    throw new APIException("Unsupported condition " + condition.GetType().Name);
            }
        }

        protected static Func<string, string> Columns(params string[] nameColumnPairs) =>
            name => Enumerable.Range(0, nameColumnPairs.Length / 2)
                .Where(i => string.Equals(nameColumnPairs[2 * i], name, StringComparison.OrdinalIgnoreCase))
                .Select(i => nameColumnPairs[2 * i + 1]).FirstOrDefault();

        protected static TSet Failed<TSet, T>(Exception e) where TSet : ResultSet<T>, new() where T : Artifact =>
            new TSet { Success = false, Message = e.Message };

        protected static TSet Succeeded<TSet, T>(IEnumerable<T> artifacts) where TSet : ResultSet<T>, new() where T : Artifact =>
            new TSet { Success = true, Results = artifacts.Select(a => new Result<T> { Artifact = a }).ToList() };

        protected static QueryResultSet<T> Queried<T>(List<T> artifacts) where T : Artifact
        {
            var set = Succeeded<QueryResultSet<T>, T>(artifacts);
            // TotalCount is simply the number of rows returned, because this stub hands back every
            // match at once; the real RSAPI returns one page and a QueryToken for the rest.
            set.TotalCount = artifacts.Count;
            return set;
        }
    }

    public class RDORepository : Repository
    {
        internal RDORepository(IRSAPIClient client) : base(client) { }

        /// <summary>The object type given by guid, else by name.</summary>
        static WorkspaceStore.ObjectTypeInfo TypeOf(WorkspaceStore store, Guid? guid, string name)
        {
            var type = guid.HasValue && guid != Guid.Empty ? store.ObjectType(guid.Value) : name != null ? store.ObjectType(name) : null;
            return type ?? throw new APIException("Object type not found: " + (guid?.ToString() ?? name));
        }

        static WorkspaceStore.FieldInfo FieldOf(WorkspaceStore.ObjectTypeInfo type, FieldValue fv) =>
            type.Fields.FirstOrDefault(f => fv.Guids.Count > 0 ? f.Guid == fv.Guids[0] : string.Equals(f.Name, fv.Name, StringComparison.OrdinalIgnoreCase))
            ?? throw new APIException("Field " + (fv.Name ?? fv.Guids[0].ToString()) + " does not exist on " + type.Name);

        /// <summary>A column's value as the client sees it: Choice, RDO (single object), bool (Yes/No) or the plain value.</summary>
        static object FromColumn(WorkspaceStore store, WorkspaceStore.FieldInfo f, object v)
        {
            if (v == null || v == DBNull.Value)
                return null;
            switch (f.Type)
            {
                case "Single Choice": return new Choice { ArtifactID = (int)v, Name = store.ChoiceName((int)v) };
                case "Single Object": return new RDO { ArtifactID = (int)v };
                case "Yes/No": return Convert.ToInt32(v) != 0;
                default: return v;
            }
        }

        static RDO ToRdo(WorkspaceStore store, WorkspaceStore.ObjectTypeInfo type, DataRow row, List<FieldValue> fields)
        {
            var rdo = new RDO { ArtifactID = (int)row["artifactid"], ArtifactTypeName = type.Name };
            if (type.Guid.HasValue)
                rdo.ArtifactTypeGuids.Add(type.Guid.Value);
            if (type.Identifier != null)
                rdo.TextIdentifier = row[type.Identifier.Column] as string;
            var wanted = fields is FieldValue.AllFieldsList ? type.Fields : fields.Select(fv => FieldOf(type, fv));
            foreach (var f in wanted)
            {
                var fv = new FieldValue(f.Name, FromColumn(store, f, row[f.Column]));
                if (f.Guid.HasValue)
                    fv.Guids.Add(f.Guid.Value);
                rdo.Fields.Add(fv);
            }
            return rdo;
        }

        /// <summary>Creates the objects; TextIdentifier sets the identifier field. All or none are written.</summary>
        public WriteResultSet<RDO> Create(params RDO[] rdos)
        {
            try
            {
                var created = new List<RDO>();
                using (var store = OpenWorkspace())
                using (var tx = store.Connection.BeginTransaction())
                {
                    foreach (RDO rdo in rdos)
                    {
                        var type = TypeOf(store, rdo.ArtifactTypeGuids.Cast<Guid?>().FirstOrDefault(), rdo.ArtifactTypeName);
                        var values = new Dictionary<WorkspaceStore.FieldInfo, object>();
                        foreach (FieldValue fv in rdo.Fields)
                        {
                            var f = FieldOf(type, fv);
                            values[f] = store.ToColumnValue(f, fv.Value, o => (o as Artifact)?.ArtifactID ?? 0,
                                o => (o as Choice)?.Name ?? (o as RDO)?.TextIdentifier);
                        }
                        if (rdo.TextIdentifier != null && type.Identifier != null)
                            values[type.Identifier] = rdo.TextIdentifier;
                        if (type.Identifier != null && (!values.TryGetValue(type.Identifier, out object id) || id == DBNull.Value || (string)id == ""))
                            throw new APIException("The identifier " + type.Identifier.Name + " of " + type.Name + " is required");
                        created.Add(new RDO { ArtifactID = store.InsertObject(type, values), TextIdentifier = rdo.TextIdentifier });
                    }
                    tx.Commit();
                }
                return Succeeded<WriteResultSet<RDO>, RDO>(created);
            }
            catch (Exception e)
            {
                return Failed<WriteResultSet<RDO>, RDO>(e);
            }
        }

        /// <summary>Objects of the query's type matching its condition, with the fields asked for.</summary>
        public QueryResultSet<RDO> Query(Query<RDO> query)
        {
            try
            {
                using (var store = OpenWorkspace())
                {
                    var type = TypeOf(store, query.ArtifactTypeGuid, null);
                    var values = new List<object>();
                    string where = Where(query.Condition, name => name.Equals("Artifact ID", StringComparison.OrdinalIgnoreCase) ? "artifactid"
                        : type.Fields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))?.Column, values);
                    return Queried(store.SelectObjects(type, where, values.ToArray()).Rows.Cast<DataRow>()
                        .Select(r => ToRdo(store, type, r, query.Fields)).ToList());
                }
            }
            catch (Exception e)
            {
                return Failed<QueryResultSet<RDO>, RDO>(e);
            }
        }

        /// <summary>
        /// Reads objects by artifact id with all fields; ArtifactTypeName "Tab" reads a tab by guid or
        /// artifact id. A missing one fails the read.
        /// </summary>
        public ResultSet<RDO> Read(params RDO[] rdos)
        {
            try
            {
                var read = new List<RDO>();
                using (var store = OpenWorkspace())
                {
                    foreach (RDO rdo in rdos)
                    {
                        if (rdo.ArtifactTypeName == "Tab")
                        {
                            DataTable t = Pg.Query(store.Connection, "select * from eddsdbo.tab where guid = @p0 or artifactid = @p1",
                                rdo.Guids.Cast<Guid?>().FirstOrDefault(), rdo.ArtifactID);
                            if (t.Rows.Count == 0)
                                throw new APIException("Tab not found");
                            var tab = new RDO { ArtifactID = (int)t.Rows[0]["artifactid"], ArtifactTypeName = "Tab", TextIdentifier = (string)t.Rows[0]["name"] };
                            tab.Guids.Add((Guid)t.Rows[0]["guid"]);
                            read.Add(tab);
                            continue;
                        }
                        var type = TypeOf(store, rdo.ArtifactTypeGuids.Cast<Guid?>().FirstOrDefault(), rdo.ArtifactTypeName);
                        DataTable rows = store.SelectObjects(type, "artifactid = @p0", rdo.ArtifactID);
                        if (rows.Rows.Count == 0)
                            throw new APIException(type.Name + " " + rdo.ArtifactID + " not found");
                        read.Add(ToRdo(store, type, rows.Rows[0], FieldValue.AllFields));
                    }
                }
                return Succeeded<ResultSet<RDO>, RDO>(read);
            }
            catch (Exception e)
            {
                return Failed<ResultSet<RDO>, RDO>(e);
            }
        }
    }

    public class WorkspaceRepository : Repository
    {
        internal WorkspaceRepository(IRSAPIClient client) : base(client) { }

        /// <summary>The instance's workspaces ("Artifact ID", "Name").</summary>
        public QueryResultSet<Workspace> Query(Query<Workspace> query)
        {
            try
            {
                var values = new List<object>();
                string where = Where(query.Condition, Columns("Artifact ID", "artifactid", "Name", "name"), values);
                using (var c = Pg.Open(Pg.InstanceDatabase))
                    return Queried(Pg.Query(c, "select artifactid, name from eddsdbo.\"case\" where " + where + " order by artifactid", values.ToArray())
                        .Rows.Cast<DataRow>().Select(r => new Workspace { ArtifactID = (int)r["artifactid"], Name = r["name"] as string }).ToList());
            }
            catch (Exception e)
            {
                return Failed<QueryResultSet<Workspace>, Workspace>(e);
            }
        }
    }

    public class RelativityApplicationRepository : Repository
    {
        internal RelativityApplicationRepository(IRSAPIClient client) : base(client) { }

        /// <summary>The applications installed in the current workspace ("Artifact ID", "Name").</summary>
        public QueryResultSet<RelativityApplication> Query(Query<RelativityApplication> query)
        {
            try
            {
                var values = new List<object>();
                string where = Where(query.Condition, Columns("Artifact ID", "artifactid", "Name", "name"), values);
                using (var store = OpenWorkspace())
                    return Queried(Pg.Query(store.Connection, "select * from eddsdbo.relativityapplication where " + where, values.ToArray())
                        .Rows.Cast<DataRow>().Select(r => new RelativityApplication { ArtifactID = (int)r["artifactid"] }).ToList());
            }
            catch (Exception e)
            {
                return Failed<QueryResultSet<RelativityApplication>, RelativityApplication>(e);
            }
        }
    }

    public class FieldRepository : Repository
    {
        internal FieldRepository(IRSAPIClient client) : base(client) { }

        /// <summary>
        /// Only the artifact id, choice type id and guid are filled; a real RSAPI Field read also
        /// returns the field's name and other settings, which this stub's Field cannot hold.
        /// </summary>
        static Field ToField(WorkspaceStore.FieldInfo f)
        {
            var field = new Field { ArtifactID = f.ArtifactID, ChoiceTypeID = f.ChoiceTypeID };
            if (f.Guid.HasValue)
                field.Guids.Add(f.Guid.Value);
            return field;
        }

        /// <summary>Reads fields by guid or artifact id; a missing one fails the read.</summary>
        public ResultSet<Field> Read(params Field[] fields)
        {
            try
            {
                using (var store = OpenWorkspace())
                    return Succeeded<ResultSet<Field>, Field>(fields.Select(f =>
                        store.FindFields("f.guid = @p0 or f.artifactid = @p1", f.Guids.Cast<Guid?>().FirstOrDefault(), f.ArtifactID)
                            .Select(ToField).FirstOrDefault() ?? throw new APIException("Field not found")).ToList());
            }
            catch (Exception e)
            {
                return Failed<ResultSet<Field>, Field>(e);
            }
        }

        /// <summary>The workspace's fields matching the condition ("Artifact ID", "Name", "Choice Type ID").</summary>
        public QueryResultSet<Field> Query(Query<Field> query)
        {
            try
            {
                var values = new List<object>();
                string where = Where(query.Condition, Columns("Artifact ID", "f.artifactid", "Name", "f.name", "Choice Type ID", "f.choicetypeid"), values);
                using (var store = OpenWorkspace())
                    return Queried(store.FindFields(where, values.ToArray()).Select(ToField).ToList());
            }
            catch (Exception e)
            {
                return Failed<QueryResultSet<Field>, Field>(e);
            }
        }
    }

    public class ChoiceRepository : Repository
    {
        internal ChoiceRepository(IRSAPIClient client) : base(client) { }

        /// <summary>Creates choices in existing choice types.</summary>
        public WriteResultSet<Choice> Create(params Choice[] choices)
        {
            try
            {
                var created = new List<Choice>();
                using (var store = OpenWorkspace())
                    foreach (Choice c in choices)
                    {
                        if (c.ChoiceTypeID == null || store.FindFields("f.choicetypeid = @p0", c.ChoiceTypeID).Count == 0)
                            throw new APIException("No choice type " + c.ChoiceTypeID);
                        if (string.IsNullOrEmpty(c.Name))
                            throw new APIException("A choice needs a name");
                        created.Add(new Choice { ArtifactID = store.CreateChoice(c.ChoiceTypeID.Value, c.Name, c.Order, c.HighlightStyleID), Name = c.Name, ChoiceTypeID = c.ChoiceTypeID });
                    }
                return Succeeded<WriteResultSet<Choice>, Choice>(created);
            }
            catch (Exception e)
            {
                return Failed<WriteResultSet<Choice>, Choice>(e);
            }
        }

        /// <summary>The workspace's choices matching the condition ("Artifact ID", "Name", "Choice Type ID").</summary>
        public QueryResultSet<Choice> Query(Query<Choice> query)
        {
            try
            {
                var values = new List<object>();
                string where = Where(query.Condition, Columns("Artifact ID", "artifactid", "Name", "name", "Choice Type ID", "choicetypeid"), values);
                using (var store = OpenWorkspace())
                    return Queried(Pg.Query(store.Connection, "select * from eddsdbo.choice where " + where + " order by \"order\", artifactid", values.ToArray())
                        .Rows.Cast<DataRow>().Select(r => new Choice
                        {
                            ArtifactID = (int)r["artifactid"], Name = (string)r["name"], ChoiceTypeID = (int)r["choicetypeid"],
                            Order = r["order"] as int?, HighlightStyleID = r["highlightstyleid"] as int?
                        }).ToList());
            }
            catch (Exception e)
            {
                return Failed<QueryResultSet<Choice>, Choice>(e);
            }
        }
    }

    public class ObjectTypeRepository : Repository
    {
        internal ObjectTypeRepository(IRSAPIClient client) : base(client) { }

        /// <summary>The object type with the given guid; throws APIException when there is none.</summary>
        public ObjectType ReadSingle(Guid guid)
        {
            using (var store = OpenWorkspace())
            {
                var t = store.ObjectType(guid) ?? throw new APIException("Object type " + guid + " not found");
                var o = new ObjectType { ArtifactID = t.ArtifactID, DescriptorArtifactTypeID = t.ArtifactTypeID };
                o.Guids.Add(guid);
                return o;
            }
        }
    }
}
