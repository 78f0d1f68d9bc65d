// Stands in for the platform's data gateway (kCura.Data.RowDataGateway): runs the project's T-SQL on PostgreSQL through Npgsql.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace kCura.Data.RowDataGateway
{
	public static class Config
	{
		/// <summary>Connection string of a database on a server: {0} is the server (host), {1} the database.</summary>
		public static string ConnectionFormatString
		{
			get { return BaseContext.BaseConnectionString.Replace("{", "{{").Replace("}", "}}") + ";Host={0};Database={1}"; }
		}
	}

	/// <summary>
	/// One database, reached through PostgreSQL: the instance database "edds" or a workspace database
	/// "edds&lt;workspace artifact id&gt;", each with schema eddsdbo (the search path) and the citext extension.
	/// Statements are T-SQL, adapted by <see cref="TSql.Adapt"/>; SqlParameters become Npgsql parameters of the
	/// same name. Each statement opens and closes its own connection, except between BeginTransaction and
	/// Commit/RollbackTransaction. Result columns are typed as SQL Server types them: smallint (how bit is
	/// stored) reads back as bool, COUNT as int.
	/// </summary>
	public abstract class BaseContext
	{
		/// <summary>Npgsql connection settings without a database: env EDDS_PG, or this machine's edds/edds login.</summary>
		public static string BaseConnectionString
		{
			get { return Environment.GetEnvironmentVariable("EDDS_PG") ?? "Host=127.0.0.1;Port=5432;Username=edds;Password=edds"; }
		}

		private readonly string _connectionString;
		private NpgsqlConnection _connection;
		private NpgsqlTransaction _transaction;
		private NpgsqlCommand _command;

		protected BaseContext(string connectionString)
		{
			var builder = new NpgsqlConnectionStringBuilder(connectionString);
			// PostgreSQL keeps unquoted names in lower case; SQL Server's names are case-insensitive.
			builder.Database = (builder.Database ?? Context.InstanceDatabase).ToLowerInvariant();
			builder.SearchPath = "eddsdbo,public";
			_connectionString = builder.ConnectionString;
			Database = builder.Database;
			ServerName = builder.Host;
		}

		public string Database { get; }

		public string ServerName { get; }

		public bool IsMasterDatabase
		{
			get { return Database == Context.InstanceDatabase; }
		}

		/// <summary>The Npgsql connection string of this database (for hosts that create tables with Npgsql).</summary>
		public string ConnectionString
		{
			get { return _connectionString; }
		}

		#region Statements
		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement) { return ExecuteSqlStatementAsDataTable(sqlStatement, -1, null); }
		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement, int timeoutValue) { return ExecuteSqlStatementAsDataTable(sqlStatement, timeoutValue, null); }
		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement, IEnumerable<SqlParameter> parameters) { return ExecuteSqlStatementAsDataTable(sqlStatement, -1, parameters); }
		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement, int timeoutValue, IEnumerable<SqlParameter> parameters)
		{
			return ExecuteSqlStatementAsDataSet(sqlStatement, parameters, timeoutValue).Tables[0];
		}

		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement) { return ExecuteSqlStatementAsDataSet(sqlStatement, null, -1); }
		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement, int timeoutValue) { return ExecuteSqlStatementAsDataSet(sqlStatement, null, timeoutValue); }
		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement, IEnumerable<SqlParameter> parameters) { return ExecuteSqlStatementAsDataSet(sqlStatement, parameters, -1); }
		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue)
		{
			return Run(sqlStatement, parameters, timeoutValue, CommandType.Text, command =>
			{
				var dataSet = new DataSet();
				using (var reader = command.ExecuteReader())
				{
					do
					{
						dataSet.Tables.Add(ReadTable(reader));
					}
					while (reader.NextResult());
				}
				return dataSet;
			});
		}

		/// <summary>The second result set of a statement that returns two.</summary>
		public DataTable ExecuteSQLStatementGetSecondDataTable(string sqlStatement, int timeout)
		{
			return ExecuteSqlStatementAsDataSet(sqlStatement, null, timeout).Tables[1];
		}

		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement) { return ToType<T>(ExecuteSqlStatementAsScalar(sqlStatement, null, -1)); }
		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement, int timeoutValue) { return ToType<T>(ExecuteSqlStatementAsScalar(sqlStatement, null, timeoutValue)); }
		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement, IEnumerable<SqlParameter> parameters) { return ToType<T>(ExecuteSqlStatementAsScalar(sqlStatement, parameters, -1)); }
		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue) { return ToType<T>(ExecuteSqlStatementAsScalar(sqlStatement, parameters, timeoutValue)); }

		/// <summary>First column of the first row; DBNull when the value is NULL, null when there is no row.</summary>
		public object ExecuteSqlStatementAsScalar(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue)
		{
			return Run(sqlStatement, parameters, timeoutValue, CommandType.Text, command => ToClr(command.ExecuteScalar()));
		}

		/// <summary>Runs the statement in a transaction of its own (or in the open one).</summary>
		public object ExecuteSqlStatementAsScalarWithInnerTransaction(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue)
		{
			if (_transaction != null)
			{
				return ExecuteSqlStatementAsScalar(sqlStatement, parameters, timeoutValue);
			}
			BeginTransaction();
			try
			{
				object result = ExecuteSqlStatementAsScalar(sqlStatement, parameters, timeoutValue);
				CommitTransaction();
				return result;
			}
			catch
			{
				RollbackTransaction();
				throw;
			}
			finally
			{
				ReleaseConnection();
			}
		}

		public int ExecuteNonQuerySQLStatement(string sqlStatement) { return ExecuteNonQuerySQLStatement(sqlStatement, null, -1); }
		public int ExecuteNonQuerySQLStatement(string sqlStatement, int timeoutValue) { return ExecuteNonQuerySQLStatement(sqlStatement, null, timeoutValue); }
		public int ExecuteNonQuerySQLStatement(string sqlStatement, IEnumerable<SqlParameter> parameters) { return ExecuteNonQuerySQLStatement(sqlStatement, parameters, -1); }
		public int ExecuteNonQuerySQLStatement(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue)
		{
			return Run(sqlStatement, parameters, timeoutValue, CommandType.Text, command => command.ExecuteNonQuery());
		}

		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement) { return ExecuteSqlStatementAsDbDataReader(sqlStatement, null, -1); }
		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement, int timeoutValue) { return ExecuteSqlStatementAsDbDataReader(sqlStatement, null, timeoutValue); }
		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement, IEnumerable<DbParameter> parameters) { return ExecuteSqlStatementAsDbDataReader(sqlStatement, parameters, -1); }

		/// <summary>A reader over a table read in full (so no connection stays open behind it).</summary>
		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement, IEnumerable<DbParameter> parameters, int timeoutValue)
		{
			return ExecuteSqlStatementAsDataSet(sqlStatement, parameters == null ? null : parameters.Cast<SqlParameter>(), timeoutValue).CreateDataReader();
		}

		/// <summary>Calls a PostgreSQL function by name with the parameters as arguments.</summary>
		public DbDataReader ExecuteProcedureAsReader(string procedureName, IEnumerable<SqlParameter> parameters, int timeoutValue)
		{
			return Run(procedureName, parameters, timeoutValue, CommandType.StoredProcedure, command =>
			{
				var dataSet = new DataSet();
				using (var reader = command.ExecuteReader())
				{
					dataSet.Tables.Add(ReadTable(reader));
				}
				return dataSet.CreateDataReader();
			});
		}

		public int ExecuteProcedureNonQuery(string procedureName, IEnumerable<SqlParameter> parameters, int timeoutValue)
		{
			return Run(procedureName, parameters, timeoutValue, CommandType.StoredProcedure, command => command.ExecuteNonQuery());
		}

		/// <summary>SqlDataReader can only come from SQL Server.</summary>
		public SqlDataReader ExecuteSQLStatementAsReader(string sqlStatement, int timeout)
		{
			throw new NotSupportedException("SQL Server readers are not available: PostgreSQL stands in for SQL Server.");
		}
		public SqlDataReader ExecuteParameterizedSQLStatementAsReader(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue, bool sequentialAccess)
		{
			return ExecuteSQLStatementAsReader(sqlStatement, timeoutValue);
		}
		#endregion

		#region Connection and transaction
		/// <summary>SqlConnection can only reach SQL Server.</summary>
		public SqlConnection GetConnection()
		{
			throw new NotSupportedException("SQL Server connections are not available: PostgreSQL stands in for SQL Server (see ConnectionString).");
		}

		public SqlConnection GetConnection(bool openConnectionIfClosed)
		{
			return GetConnection();
		}

		public SqlTransaction GetTransaction()
		{
			throw new NotSupportedException("SQL Server transactions are not available: PostgreSQL stands in for SQL Server.");
		}

		public DbParameter CreateDbParameter()
		{
			return new SqlParameter();
		}

		/// <summary>Statements up to CommitTransaction/RollbackTransaction run on one connection in one transaction.</summary>
		public void BeginTransaction()
		{
			if (_connection == null)
			{
				_connection = new NpgsqlConnection(_connectionString);
				_connection.Open();
			}
			_transaction = _connection.BeginTransaction();
		}

		public void CommitTransaction()
		{
			_transaction.Commit();
			_transaction = null;
		}

		public void RollbackTransaction()
		{
			if (_transaction != null)
			{
				_transaction.Rollback();
				_transaction = null;
			}
		}

		public void RollbackTransaction(Exception originatingException)
		{
			RollbackTransaction();
		}

		/// <summary>Closes the connection a transaction held (statements outside one hold none).</summary>
		public void ReleaseConnection()
		{
			if (_transaction != null)
			{
				_transaction.Dispose();
				_transaction = null;
			}
			if (_connection != null)
			{
				_connection.Dispose();
				_connection = null;
			}
		}

		/// <summary>Cancels the statement that is running.</summary>
		public void Cancel()
		{
			var command = _command;
			if (command != null)
			{
				command.Cancel();
			}
		}
		#endregion

		private T Run<T>(string sql, IEnumerable<SqlParameter> parameters, int timeoutValue, CommandType commandType, Func<NpgsqlCommand, T> execute)
		{
			NpgsqlConnection connection = _connection ?? new NpgsqlConnection(_connectionString);
			try
			{
				if (connection.State != ConnectionState.Open)
				{
					connection.Open();
				}
				using (var command = new NpgsqlCommand(commandType == CommandType.Text ? TSql.Adapt(sql) : TSql.AdaptName(sql), connection, _transaction))
				{
					command.CommandType = commandType;
					if (timeoutValue > 0)
					{
						command.CommandTimeout = timeoutValue;
					}
					foreach (SqlParameter parameter in parameters ?? Enumerable.Empty<SqlParameter>())
					{
						command.Parameters.Add(ToNpgsql(parameter));
					}
					_command = command;
					try
					{
						return execute(command);
					}
					finally
					{
						_command = null;
					}
				}
			}
			finally
			{
				if (connection != _connection)
				{
					connection.Dispose();
				}
			}
		}

		/// <summary>Bit values go in as smallint (how bit is stored); strings go in untyped so they take the column's type (citext).</summary>
		private static NpgsqlParameter ToNpgsql(SqlParameter parameter)
		{
			var result = new NpgsqlParameter { ParameterName = parameter.ParameterName.TrimStart('@'), Direction = parameter.Direction };
			object value = parameter.Value;
			if (value == null)
			{
				throw new ArgumentException(string.Format("The parameterized query expects the parameter '{0}', which was not supplied.", parameter.ParameterName));
			}
			if (value is bool)
			{
				value = (short)((bool)value ? 1 : 0);
			}
			if (value is string || value is char[])
			{
				result.NpgsqlDbType = NpgsqlDbType.Unknown;
			}
			result.Value = value;
			return result;
		}

		private static DataTable ReadTable(DbDataReader reader)
		{
			var table = new DataTable();
			for (int i = 0; i < reader.FieldCount; i++)
			{
				string name = reader.GetName(i);
				if (name == "?column?")
				{
					name = "Column" + (i + 1);
				}
				for (int n = 1; table.Columns.Contains(name); n++)
				{
					name = reader.GetName(i) + n;
				}
				Type type = reader.GetFieldType(i);
				table.Columns.Add(name, type == typeof(short) ? typeof(bool) : type);
			}
			var values = new object[reader.FieldCount];
			while (reader.Read())
			{
				reader.GetValues(values);
				table.Rows.Add(values.Select(ToClr).ToArray());
			}
			return table;
		}

		private static object ToClr(object value)
		{
			return value is short ? (object)((short)value != 0) : value;
		}

		private static T ToType<T>(object value)
		{
			if (value == null || value is DBNull)
			{
				return default(T);
			}
			if (value is T)
			{
				return (T)value;
			}
			Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			return (T)Convert.ChangeType(value, type);
		}
	}

	/// <summary>A database of this machine's PostgreSQL: the instance database by default.</summary>
	public class Context : BaseContext
	{
		public const string InstanceDatabase = "edds";

		/// <summary>The instance database.</summary>
		public Context() : base(ConnectionStringFor(InstanceDatabase)) { }

		/// <summary>An Npgsql connection string (e.g. Config.ConnectionFormatString filled in).</summary>
		public Context(string connectionString) : base(connectionString) { }

		public static string WorkspaceDatabase(int workspaceArtifactId)
		{
			return InstanceDatabase + workspaceArtifactId;
		}

		public static string ConnectionStringFor(string database)
		{
			return new NpgsqlConnectionStringBuilder(BaseConnectionString) { Database = database.ToLowerInvariant(), SearchPath = "eddsdbo,public" }.ConnectionString;
		}

		/// <summary>Creates the database (when missing) with schema eddsdbo and the citext extension.</summary>
		public static void CreateDatabase(string database)
		{
			database = database.ToLowerInvariant();
			using (var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(BaseConnectionString) { Database = "postgres" }.ConnectionString))
			{
				connection.Open();
				using (var exists = new NpgsqlCommand("SELECT COUNT(*) FROM pg_database WHERE datname = @name", connection))
				{
					exists.Parameters.AddWithValue("name", database);
					if ((long)exists.ExecuteScalar() == 0)
					{
						new NpgsqlCommand("CREATE DATABASE \"" + database + "\"", connection).ExecuteNonQuery();
					}
				}
			}
			using (var connection = new NpgsqlConnection(ConnectionStringFor(database)))
			{
				connection.Open();
				new NpgsqlCommand("CREATE EXTENSION IF NOT EXISTS citext; CREATE SCHEMA IF NOT EXISTS eddsdbo;", connection).ExecuteNonQuery();
				// Npgsql keeps the types it found when it first connected; citext may be new.
				connection.ReloadTypes();
			}
		}

		/// <summary>Drops the database, closing the connections still open on it.</summary>
		public static void DropDatabase(string database)
		{
			NpgsqlConnection.ClearAllPools();
			using (var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(BaseConnectionString) { Database = "postgres" }.ConnectionString))
			{
				connection.Open();
				new NpgsqlCommand("DROP DATABASE IF EXISTS \"" + database.ToLowerInvariant() + "\" WITH (FORCE)", connection).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Creates the instance database and its catalog: eddsdbo.[Case] (workspaces), [ResourceServer] (the server of each),
		/// [UserCaseUser] (a user's id inside a workspace) and [AuthenticationToken] (sign-in tokens, kept hashed).
		/// </summary>
		public static void CreateInstance()
		{
			CreateDatabase(InstanceDatabase);
			new Context().ExecuteNonQuerySQLStatement(
				"CREATE TABLE IF NOT EXISTS eddsdbo.ResourceServer (ArtifactID int PRIMARY KEY, Name citext NOT NULL);" +
				"CREATE TABLE IF NOT EXISTS eddsdbo.\"case\" (ArtifactID int PRIMARY KEY, Name citext, ServerID int NOT NULL);" +
				"CREATE TABLE IF NOT EXISTS eddsdbo.UserCaseUser (CaseArtifactID int NOT NULL, UserArtifactID int NOT NULL, CaseUserArtifactID int NOT NULL, PreviewUserID int);" +
				"CREATE TABLE IF NOT EXISTS eddsdbo.AuthenticationToken (Token citext PRIMARY KEY, UserID int NOT NULL, CreatedOn timestamp NOT NULL, Type citext);");
		}

		/// <summary>
		/// Creates a workspace: its database edds&lt;id&gt; (schema eddsdbo, citext) and its [Case] row in the instance
		/// database, on this server (the host of EDDS_PG, registered in [ResourceServer]).
		/// </summary>
		public static void CreateWorkspace(int workspaceArtifactId, string name)
		{
			CreateInstance();
			CreateDatabase(WorkspaceDatabase(workspaceArtifactId));
			var instance = new Context();
			var server = new SqlParameter("@server", instance.ServerName);
			instance.ExecuteNonQuerySQLStatement(
				"INSERT INTO eddsdbo.ResourceServer (ArtifactID, Name) SELECT COALESCE(MAX(ArtifactID), 0) + 1, @server FROM eddsdbo.ResourceServer " +
				"HAVING NOT EXISTS (SELECT 1 FROM eddsdbo.ResourceServer WHERE Name = @server)", new[] { server });
			instance.ExecuteNonQuerySQLStatement(
				"INSERT INTO eddsdbo.[Case] (ArtifactID, Name, ServerID) SELECT @id, @name, ArtifactID FROM eddsdbo.ResourceServer WHERE Name = @server " +
				"ON CONFLICT (ArtifactID) DO UPDATE SET Name = excluded.Name",
				new[] { new SqlParameter("@id", workspaceArtifactId), new SqlParameter("@name", name), new SqlParameter("@server", instance.ServerName) });
		}

		/// <summary>Deletes a workspace: its database and its rows in the instance catalog.</summary>
		public static void DeleteWorkspace(int workspaceArtifactId)
		{
			DropDatabase(WorkspaceDatabase(workspaceArtifactId));
			new Context().ExecuteNonQuerySQLStatement("DELETE FROM eddsdbo.[Case] WHERE ArtifactID = @id; DELETE FROM eddsdbo.UserCaseUser WHERE CaseArtifactID = @id",
				new[] { new SqlParameter("@id", workspaceArtifactId) });
		}
	}

	/// <summary>
	/// The PostgreSQL column type of each field type of the application's schema, as the statements expect them:
	/// text is citext (compares case-insensitively, as SQL Server does), Yes/No (bit) is smallint (read back as
	/// bool), dates are timestamp, single choice/object fields hold an artifact id. Names are created
	/// unquoted (so lower case), since the adaptation lower-cases [bracketed] names.
	/// </summary>
	public static class ColumnTypes
	{
		public static string For(string fieldType)
		{
			switch (fieldType)
			{
				case "Fixed Length Text":
				case "Long Text":
					return "citext";
				case "Whole Number":
				case "Single Choice":
				case "Single Object":
					return "int";
				case "Decimal":
					return "numeric(38,2)";
				case "Yes/No":
					return "smallint";
				case "Date":
					return "timestamp";
				default:
					throw new ArgumentException("No column type for field type " + fieldType, "fieldType");
			}
		}
	}
}
