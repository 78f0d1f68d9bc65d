using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using Relativity.API;

/*
	This interface and class serve to decouple and abstract out the Relativity DB layer
	It is in the process of defining the operation of all relativity db interactions so we can
	more easily test these interactions and so we definitely aren't locked in to any specific 
	ORM.
*/

namespace Relativity.CustomPages
{
	/// <summary>
	/// Passes every call straight to the wrapped row-data-gateway context and adds no connection
	/// handling of its own. Callers own the connection's lifetime and must call ReleaseConnection.
	/// </summary>
	public class DBContext : IDBContext
	{		
		private kCura.Data.RowDataGateway.BaseContext _context;
				
		/// <summary>
		/// The context is not checked here; a null one fails on the first delegated call.
		/// </summary>
		public DBContext(kCura.Data.RowDataGateway.BaseContext context)
		{
			_context = context;
		}


		#region API

		#region "Retrieval"
		/// <summary>
		/// Executes SQL statement and returns results as a DataTable.
		/// It is the callers responsibility to call ReleaseConnection when the connection/context is no longer needed.
		/// </summary>
		/// <param name="sqlStatement">SQL statement to execute.</param>
		/// <returns>DataTable Object with resulting data.</returns>
		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement)
		{
			return _context.ExecuteSqlStatementAsDataTable(sqlStatement);
		}
		/// <summary>
		/// Executes SQL statement and returns results as a DataTable.
		/// It is the callers responsibility to call ReleaseConnection when the connection/context is no longer needed.
		/// </summary>
		/// <param name="sqlStatement">SQL statement to execute.</param>
		/// <returns>DataTable Object with resulting data.</returns>
		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteSqlStatementAsDataTable(sqlStatement, parameters);
		}
		/// <summary>
		/// Executes SQL statement and returns results and returns the first column of the first row in the result set returned by the query.
		/// Additional columns or rows are ignored.
		/// It is the callers responsibility to call ReleaseConnection when the connection/context is no longer needed.
		/// </summary>
		/// <param name="sqlStatement">SQL statement to execute.</param>
		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement)
		{
			return _context.ExecuteSqlStatementAsScalar<T>(sqlStatement);
		}
		/// <summary>
		/// Executes SQL statement and returns results and returns the first column of the first row in the result set returned by the query.
		/// Additional columns or rows are ignored.
		/// It is the callers responsibility to call ReleaseConnection when the connection/context is no longer needed.
		/// </summary>
		/// <param name="sqlStatement">SQL statement to execute.</param>
		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteSqlStatementAsScalar<T>(sqlStatement, parameters);
		}
		/// <summary>
		/// Executes SQL statement and returns the number of rows affected by this statement.
		/// If the default connection is being used, it is the callers resposibility to call ReleaseConnection to close the connection and release the resources.
		/// </summary>
		/// <param name="sqlStatement">SQL statement to execute.</param>
		public int ExecuteNonQuerySQLStatement(string sqlStatement)
		{
			return _context.ExecuteNonQuerySQLStatement(sqlStatement);
		}
		/// <summary>
		/// Executes SQL statement and returns the number of rows affected by this statement.
		/// If the default connection is being used, it is the callers resposibility to call ReleaseConnection to close the connection and release the resources.
		/// </summary>
		/// <param name="sqlStatement">SQL statement to execute.</param>
		public int ExecuteNonQuerySQLStatement(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteNonQuerySQLStatement(sqlStatement, parameters);
		}
		/// <summary>
		/// Executes SQL statement and returns results as a DataReader.
		/// It is the callers responsibility to call ReleaseConnection when the connection/context is no longer needed.
		/// </summary>
		/// <param name="sqlStatement">SQL statement to execute.</param>
		/// <returns>SqlDataReader Object with resulting data.</returns>
		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement, IEnumerable<DbParameter> parameters)
		{
			return _context.ExecuteSqlStatementAsDbDataReader(sqlStatement, parameters);
		}
		/// <summary>
		/// Executes SQL statement and returns results as a DataReader.
		/// It is the callers responsibility to call ReleaseConnection when the connection/context is no longer needed.
		/// </summary>
		/// <param name="sqlStatement">SQL statement to execute.</param>
		/// <returns>SqlDataReader Object with resulting data.</returns>
		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement)
		{
			return _context.ExecuteSqlStatementAsDbDataReader(sqlStatement);
		}
		/// <summary>
		/// Calls the given stored proceedure taking the given inputs and returns the results
		/// </summary>
		public DbDataReader ExecuteProcedureAsReader(string procedureName, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteProcedureAsReader(procedureName, parameters, -1);
		}
		/// <summary>
		/// Calls the given stored proceedure taking the given inputs and returns the results
		/// </summary>
		public int ExecuteProcedureNonQuery(string procedureName, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteProcedureNonQuery(procedureName, parameters, -1);
		}
		/// <summary>
		/// Executes SQL statement and returns results as a DataSet.
		/// It is the callers responsibility to call ReleaseConnection when the connection/context is no longer needed.
		/// </summary>
		/// <param name="sqlStatement">SQL statement to execute.</param>
		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement)
		{
			return _context.ExecuteSqlStatementAsDataSet(sqlStatement);
		}
		/// <summary>
		/// Executes SQL statement and returns results as a DataSet.
		/// It is the callers responsibility to call ReleaseConnection when the connection/context is no longer needed.
		/// </summary>
		/// <param name="sqlStatement">SQL statement to execute.</param>
		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteSqlStatementAsDataSet(sqlStatement, parameters);
		}
		#endregion

		#region "Timeouts and other forms"
		/// <summary>
		/// These forms hand on to the wrapped context as the ones above do. A timeout is in seconds; -1 or 0 keeps the default.
		/// </summary>
		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement, int timeoutValue)
		{
			return _context.ExecuteSqlStatementAsDataTable(sqlStatement, timeoutValue);
		}
		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement, int timeoutValue, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteSqlStatementAsDataTable(sqlStatement, timeoutValue, parameters);
		}
		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement, int timeoutValue)
		{
			return _context.ExecuteSqlStatementAsScalar<T>(sqlStatement, timeoutValue);
		}
		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue)
		{
			return _context.ExecuteSqlStatementAsScalar<T>(sqlStatement, parameters, timeoutValue);
		}
		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement, params SqlParameter[] parameters)
		{
			return _context.ExecuteSqlStatementAsScalar<T>(sqlStatement, parameters);
		}
		public object ExecuteSqlStatementAsScalar(string sqlStatement, params SqlParameter[] parameters)
		{
			return _context.ExecuteSqlStatementAsScalar(sqlStatement, parameters, -1);
		}
		public object ExecuteSqlStatementAsScalar(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue)
		{
			return _context.ExecuteSqlStatementAsScalar(sqlStatement, parameters, timeoutValue);
		}
		public object ExecuteSqlStatementAsScalarWithInnerTransaction(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue)
		{
			return _context.ExecuteSqlStatementAsScalarWithInnerTransaction(sqlStatement, parameters, timeoutValue);
		}
		public int ExecuteNonQuerySQLStatement(string sqlStatement, int timeoutValue)
		{
			return _context.ExecuteNonQuerySQLStatement(sqlStatement, timeoutValue);
		}
		public int ExecuteNonQuerySQLStatement(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue)
		{
			return _context.ExecuteNonQuerySQLStatement(sqlStatement, parameters, timeoutValue);
		}
		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement, int timeoutValue)
		{
			return _context.ExecuteSqlStatementAsDbDataReader(sqlStatement, timeoutValue);
		}
		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement, IEnumerable<DbParameter> parameters, int timeoutValue)
		{
			return _context.ExecuteSqlStatementAsDbDataReader(sqlStatement, parameters, timeoutValue);
		}
		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement, int timeoutValue)
		{
			return _context.ExecuteSqlStatementAsDataSet(sqlStatement, timeoutValue);
		}
		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue)
		{
			return _context.ExecuteSqlStatementAsDataSet(sqlStatement, parameters, timeoutValue);
		}
		public DataTable ExecuteSQLStatementGetSecondDataTable(string sqlStatement, int timeout = -1)
		{
			return _context.ExecuteSQLStatementGetSecondDataTable(sqlStatement, timeout);
		}
		public SqlDataReader ExecuteSQLStatementAsReader(string sqlStatement, int timeout = -1)
		{
			return _context.ExecuteSQLStatementAsReader(sqlStatement, timeout);
		}
		public IEnumerable<T> ExecuteSQLStatementAsEnumerable<T>(string sqlStatement, Func<SqlDataReader, T> converter, int timeout = -1)
		{
			SqlDataReader reader = _context.ExecuteSQLStatementAsReader(sqlStatement, timeout);
			while (reader.Read())
			{
				yield return converter(reader);
			}
		}
		public SqlDataReader ExecuteParameterizedSQLStatementAsReader(string sqlStatement, IEnumerable<SqlParameter> parameters, int timeoutValue = -1, bool sequentialAccess = false)
		{
			return _context.ExecuteParameterizedSQLStatementAsReader(sqlStatement, parameters, timeoutValue, sequentialAccess);
		}
		public DbParameter CreateDbParameter()
		{
			return _context.CreateDbParameter();
		}
		public SqlConnection GetConnection(bool openConnectionIfClosed)
		{
			return _context.GetConnection(openConnectionIfClosed);
		}
		public bool IsMasterDatabase => _context.IsMasterDatabase;
		public void RollbackTransaction(Exception originatingException)
		{
			_context.RollbackTransaction(originatingException);
		}
		#endregion

		#region "Provide Data Access Methods"
		/// <summary>
		/// This is not standard DB connectivity - all code that calls this is going to lock this library into being dependent on MS SQL server.
		/// this is provided so that all the queries run use the same connection to make sure things like temp tables work out correctly.
		/// </summary>
		public SqlConnection GetConnection()
		{
			return _context.GetConnection();
		}
		#endregion

		#region "Connection Properties"
		/// <summary>
		/// Read from the wrapped context on each access, so they reflect whichever database it was
		/// built for.
		/// </summary>
		public string Database => _context.Database;
		public string ServerName => _context.ServerName;
		#endregion

		#region "Transaction"
		/// <summary>
		/// This is not standard DB connectivity - all code that calls this is going to lock this library into being dependent on MS SQL server.
		/// this is provided so that all the queries run use the same connection to run in the scope of the same transaction.
		/// </summary>
		public SqlTransaction GetTransaction()
		{
			return _context.GetTransaction();
		}
		/// <summary>
		/// Expected order, as in ConnectionHelper.GetAuthenticationToken: BeginTransaction, the
		/// statements, then CommitTransaction or RollbackTransaction, with ReleaseConnection in a
		/// finally block.
		/// </summary>
		public void BeginTransaction()
		{
			_context.BeginTransaction();
		}
		/// <summary>
		/// Ends the transaction begun by BeginTransaction. Statements run between the two share its
		/// connection.
		/// </summary>
		public void CommitTransaction()
		{
			_context.CommitTransaction();
		}
		/// <summary>
		/// Call on the failure path before ReleaseConnection, so the partial work is undone before
		/// the connection is let go.
		/// </summary>
		public void RollbackTransaction()
		{
			_context.RollbackTransaction();
		}
		#endregion

		/// <summary>
		/// Callers must invoke this once they are done, including after a failed statement. None of
		/// the methods here release the connection themselves.
		/// </summary>
		public void ReleaseConnection()
		{
			_context.ReleaseConnection();
		}
		
		/// <summary>
		/// Forwarded unchanged to the wrapped context.
		/// </summary>
		public void Cancel()
		{
			_context.Cancel();
		}
		#endregion
	}
}
