// Stands in for the platform's SQL Server connections: the PostgreSQL instance and workspace databases.
using System;
using System.Data;
using kCura.Data.RowDataGateway;
using Npgsql;

namespace PlatformApi
{
    /// <summary>
    /// Plain Npgsql statements (values bound as @p0, @p1, ...) on the instance database "edds" and the
    /// workspace databases "edds&lt;id&gt;", reached as the data gateway reaches them (env var EDDS_PG).
    /// </summary>
    public static class Pg
    {
        public const string InstanceDatabase = Context.InstanceDatabase;

        public static string WorkspaceDatabase(int workspaceId) => Context.WorkspaceDatabase(workspaceId);

        public static NpgsqlConnection Open(string database)
        {
            var c = new NpgsqlConnection(Context.ConnectionStringFor(database));
            c.Open();
            return c;
        }

        /// <summary>Values are bound to @p0, @p1, ... in order.</summary>
        public static NpgsqlCommand Command(NpgsqlConnection c, string sql, params object[] values)
        {
            var cmd = new NpgsqlCommand(sql, c);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        public static int Execute(NpgsqlConnection c, string sql, params object[] values)
        {
            using (var cmd = Command(c, sql, values))
                return cmd.ExecuteNonQuery();
        }

        public static object Scalar(NpgsqlConnection c, string sql, params object[] values)
        {
            using (var cmd = Command(c, sql, values))
            {
                object o = cmd.ExecuteScalar();
                return o == DBNull.Value ? null : o;
            }
        }

        public static DataTable Query(NpgsqlConnection c, string sql, params object[] values)
        {
            using (var cmd = Command(c, sql, values))
            using (var r = cmd.ExecuteReader())
            {
                var t = new DataTable();
                t.Load(r);
                return t;
            }
        }

        public static bool DatabaseExists(string database)
        {
            using (var c = Open("postgres"))
                return Scalar(c, "select 1 from pg_database where datname = @p0", database) != null;
        }
    }
}
