/*
 * Declares the contract for working with one SQL Server database. It exposes the connection and
 * the database identity, with begin, commit and rollback calls plus access to the current
 * SqlTransaction. Statements can return a DataTable, a DataSet, a scalar typed as T or as object,
 * an int from non-query calls, or a reader. Most execution methods come as overload families that
 * add a timeout, a parameter collection, or both. Several older reader and procedure members are
 * marked Obsolete, with a message saying transaction handling now sits inside the instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Relativity.API
{
    public interface IDBContext
    {
      SqlConnection GetConnection();

      string Database { get; }

      string ServerName { get; }

      bool IsMasterDatabase { get; }

      DbParameter CreateDbParameter();

      /// <summary>
      /// Unlike the parameterless overload, the flag lets the caller ask for the connection to be
      /// opened if it is closed.
      /// </summary>
      SqlConnection GetConnection(bool openConnectionIfClosed);

      SqlTransaction GetTransaction();

      void BeginTransaction();

      void CommitTransaction();

      void RollbackTransaction();

      /// <summary>
      /// Passes on the exception that led to the rollback, beside the plain overload above.
      /// </summary>
      void RollbackTransaction(Exception originatingException);

      void ReleaseConnection();

      void Cancel();

      DataTable ExecuteSqlStatementAsDataTable(string sqlStatement);

      DataTable ExecuteSqlStatementAsDataTable(string sqlStatement, int timeoutValue);

      DataTable ExecuteSqlStatementAsDataTable(
        string sqlStatement,
        IEnumerable<SqlParameter> parameters);

      DataTable ExecuteSqlStatementAsDataTable(
        string sqlStatement,
        int timeoutValue,
        IEnumerable<SqlParameter> parameters);

      /// <summary>
      /// The generic overloads return the scalar result typed as T, while the overloads at 64 and
      /// 66 return it as object.
      /// </summary>
      T ExecuteSqlStatementAsScalar<T>(string sqlStatement);

      T ExecuteSqlStatementAsScalar<T>(string sqlStatement, IEnumerable<SqlParameter> parameters);

      T ExecuteSqlStatementAsScalar<T>(string sqlStatement, int timeoutValue);

      /// <summary>
      /// Argument order is not uniform: scalar overloads put the timeout after the parameters,
      /// whereas the DataTable overload at 46 puts it before them.
      /// </summary>
      T ExecuteSqlStatementAsScalar<T>(
        string sqlStatement,
        IEnumerable<SqlParameter> parameters,
        int timeoutValue);

      /// <summary>
      /// params lets callers list SqlParameter values inline instead of building a collection.
      /// </summary>
      T ExecuteSqlStatementAsScalar<T>(string sqlStatement, params SqlParameter[] parameters);

      object ExecuteSqlStatementAsScalar(string sqlStatement, params SqlParameter[] parameters);

      object ExecuteSqlStatementAsScalar(
        string sqlStatement,
        IEnumerable<SqlParameter> parameters,
        int timeoutValue);

      /// <summary>
      /// Its signature matches the untyped scalar overload at 66, so only the method name chooses
      /// between them.
      /// </summary>
      object ExecuteSqlStatementAsScalarWithInnerTransaction(
        string sqlStatement,
        IEnumerable<SqlParameter> parameters,
        int timeoutValue);

      int ExecuteNonQuerySQLStatement(string sqlStatement);

      int ExecuteNonQuerySQLStatement(string sqlStatement, int timeoutValue);

      int ExecuteNonQuerySQLStatement(string sqlStatement, IEnumerable<SqlParameter> parameters);

      int ExecuteNonQuerySQLStatement(
        string sqlStatement,
        IEnumerable<SqlParameter> parameters,
        int timeoutValue);

      /// <summary>
      /// Reader overloads take DbParameter rather than SqlParameter, so values made with
      /// CreateDbParameter fit here.
      /// </summary>
      DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement);

      DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement, int timeoutValue);

      DbDataReader ExecuteSqlStatementAsDbDataReader(
        string sqlStatement,
        IEnumerable<DbParameter> parameters);

      DbDataReader ExecuteSqlStatementAsDbDataReader(
        string sqlStatement,
        IEnumerable<DbParameter> parameters,
        int timeoutValue);

      /// <summary>
      /// These obsolete members take the timeout as an optional argument defaulting to -1. The
      /// current methods use separate overloads with and without a timeout instead.
      /// </summary>
      [Obsolete("Transaction handling has been moved to inside this instance of IDBContext.")]
      DataTable ExecuteSQLStatementGetSecondDataTable(string sqlStatement, int timeout = -1);

      [Obsolete("Transaction handling has been moved to inside this instance of IDBContext.")]
      SqlDataReader ExecuteSQLStatementAsReader(string sqlStatement, int timeout = -1);

      [Obsolete("Transaction handling has been moved to inside this instance of IDBContext.")]
      IEnumerable<T> ExecuteSQLStatementAsEnumerable<T>(
        string sqlStatement,
        Func<SqlDataReader, T> converter,
        int timeout = -1);

      [Obsolete("Transaction handling has been moved to inside this instance of IDBContext.")]
      DbDataReader ExecuteProcedureAsReader(
        string procedureName,
        IEnumerable<SqlParameter> parameters);

      [Obsolete("Transaction handling has been moved to inside this instance of IDBContext.")]
      int ExecuteProcedureNonQuery(string procedureName, IEnumerable<SqlParameter> parameters);

      [Obsolete("Transaction handling has been moved to inside this instance of IDBContext.")]
      SqlDataReader ExecuteParameterizedSQLStatementAsReader(
        string sqlStatement,
        IEnumerable<SqlParameter> parameters,
        int timeoutValue = -1,
        bool sequentialAccess = false);

      /// <summary>
      /// The DataSet overloads mirror the DataTable family's four shapes.
      /// </summary>
      DataSet ExecuteSqlStatementAsDataSet(string sqlStatement);

      DataSet ExecuteSqlStatementAsDataSet(
        string sqlStatement,
        IEnumerable<SqlParameter> parameters);

      DataSet ExecuteSqlStatementAsDataSet(string sqlStatement, int timeoutValue);

      DataSet ExecuteSqlStatementAsDataSet(
        string sqlStatement,
        IEnumerable<SqlParameter> parameters,
        int timeoutValue);
    }
}
