// Stands in for the platform's instance set-up, workspace creation and application install.
using System;
using System.Linq;
using kCura.Data.RowDataGateway;

namespace PlatformApi
{
    /// <summary>
    /// Creates the instance database, workspace databases and, from the application definition,
    /// a workspace's object tables and catalog rows (object types, fields, choices, tabs, application).
    /// </summary>
    public static class Installer
    {
        static readonly string[] CatalogTables =
        {
            "create sequence if not exists eddsdbo.artifactid_seq start 1040000",
            "create sequence if not exists eddsdbo.artifacttypeid_seq start 1000041",
            "create table if not exists eddsdbo.objecttype (artifactid int primary key, descriptorartifacttypeid int unique not null, name citext not null, guid uuid unique, tablename text not null)",
            "create table if not exists eddsdbo.field (artifactid int primary key, objecttypeartifacttypeid int not null, name citext not null, columnname text not null, fieldtype text not null, guid uuid unique, isidentifier boolean not null default false, associativeartifacttypeid int, choicetypeid int)",
            "create table if not exists eddsdbo.choice (artifactid int primary key, choicetypeid int not null, name citext not null, \"order\" int, highlightstyleid int, guid uuid unique)",
            "create table if not exists eddsdbo.tab (artifactid int primary key, name citext not null, guid uuid unique, visible smallint not null default 1, objecttypeartifacttypeid int)",
            "create table if not exists eddsdbo.relativityapplication (artifactid int primary key, name citext not null, guid uuid unique)",
        };

        /// <summary>Creates the instance database and its tables if missing.</summary>
        public static void CreateInstance() => Context.CreateInstance();

        /// <summary>Creates an empty workspace: its database with the catalog tables, and its row in the instance.</summary>
        public static void CreateWorkspace(int workspaceId, string name)
        {
            if (Pg.DatabaseExists(Pg.WorkspaceDatabase(workspaceId)))
                throw new InvalidOperationException("Workspace " + workspaceId + " already exists");
            Context.CreateWorkspace(workspaceId, name);
            using (var c = Pg.Open(Pg.WorkspaceDatabase(workspaceId)))
                foreach (string sql in CatalogTables)
                    Pg.Execute(c, sql);
        }

        /// <summary>Drops a workspace's database and its row in the instance, if they exist.</summary>
        public static void DeleteWorkspace(int workspaceId)
        {
            if (Pg.DatabaseExists(Pg.InstanceDatabase))
                Context.DeleteWorkspace(workspaceId);
        }

        /// <summary>
        /// Installs the application into a workspace: adds what is missing of its object tables and
        /// columns and its catalog rows, then registers it. Returns true on the first install.
        /// </summary>
        public static bool InstallApplication(int workspaceId, AppSchema schema)
        {
            using (var c = Pg.Open(Pg.WorkspaceDatabase(workspaceId)))
            using (var tx = c.BeginTransaction())
            {
                bool first = Pg.Scalar(c, "select 1 from eddsdbo.relativityapplication where guid = @p0", schema.ApplicationGuid) == null;
                Func<string, int> next = seq => Convert.ToInt32(Pg.Scalar(c, "select nextval('eddsdbo." + seq + "')"));
                Func<string, object> typeId = name =>
                    Pg.Scalar(c, "select descriptorartifacttypeid from eddsdbo.objecttype where name = @p0", name);

                foreach (var o in schema.Objects)
                {
                    if (Pg.Scalar(c, "select 1 from eddsdbo.objecttype where guid = @p0", o.Guid) == null)
                        Pg.Execute(c, "insert into eddsdbo.objecttype values (@p0, @p1, @p2, @p3, @p4)",
                            next("artifactid_seq"), next("artifacttypeid_seq"), o.Name, o.Guid, o.Table.ToLowerInvariant());
                    Pg.Execute(c, "create table if not exists eddsdbo." + o.Table.ToLowerInvariant() + " (artifactid integer primary key)");
                }
                foreach (var f in schema.Fields)
                {
                    if (Pg.Scalar(c, "select 1 from eddsdbo.field where guid = @p0", f.Guid) == null)
                        Pg.Execute(c, "insert into eddsdbo.field values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                            next("artifactid_seq"), typeId(f.Object), f.Name, f.Column.ToLowerInvariant(), f.Type, f.Guid, f.IsIdentifier,
                            f.Target == null ? null : typeId(f.Target), f.Type == "Single Choice" ? (object)next("artifactid_seq") : null);
                    string table = schema.Objects.First(o => o.Name == f.Object).Table.ToLowerInvariant();
                    Pg.Execute(c, "alter table eddsdbo." + table + " add column if not exists \"" + f.Column.ToLowerInvariant() + "\" " + ColumnTypes.For(f.Type));
                }
                int order = 0;
                foreach (var ch in schema.Choices)
                {
                    order += 10;
                    if (Pg.Scalar(c, "select 1 from eddsdbo.choice where guid = @p0", ch.Guid) == null)
                        Pg.Execute(c, "insert into eddsdbo.choice select @p0, f.choicetypeid, @p1, @p2, null, @p3 from eddsdbo.field f join eddsdbo.objecttype o on o.descriptorartifacttypeid = f.objecttypeartifacttypeid where o.name = @p4 and f.name = @p5",
                            next("artifactid_seq"), ch.Name, order, ch.Guid, ch.Object, ch.Field);
                }
                foreach (var t in schema.Tabs)
                    if (Pg.Scalar(c, "select 1 from eddsdbo.tab where guid = @p0", t.Guid) == null)
                        Pg.Execute(c, "insert into eddsdbo.tab values (@p0, @p1, @p2, 1, @p3)",
                            next("artifactid_seq"), t.Name, t.Guid, t.Object == null ? null : typeId(t.Object));
                if (first)
                    Pg.Execute(c, "insert into eddsdbo.relativityapplication values (@p0, @p1, @p2)",
                        next("artifactid_seq"), schema.ApplicationName, schema.ApplicationGuid);
                tx.Commit();
                return first;
            }
        }
    }
}
