/*
 * Wraps one SqlConnection that the constructor opens and every later call reuses; the constructor
 * never throws, recording the outcome in ConnectionSuccess and sqlError instead. ExecuteQuery
 * hands back an open reader, and the three QueryReturns helpers read it and close it. That close
 * must happen before the next command on this connection can open a reader.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SQL_space
{
    public class SQL_Class
    {
		private SqlConnection SqlCon;
		public bool ConnectionSuccess;
		public string sqlError;

		public SQL_Class(string hostName, string Database = "", string username = "", string password = "")
		{
			int timeout = 10;
			try
			{
				// Only an explicit null skips the database clause; the default empty string still
				// emits "Database=".
				if (Database != null)
				{
					string ConnectionString = "Server=" + hostName + ";Database=" + Database + ";Integrated Security=SSPI;" + "Connection Timeout=" + timeout;
					// SQL login is used only when both username and password are non-empty;
					// otherwise Windows authentication (SSPI) is kept.
					if(username != null && password != null && username.Length>0 && password.Length>0)
						ConnectionString = "Server=" + hostName + ";Database=" + Database + ";integrated security=False;User ID=" + username + ";Password=" + password;
					SqlCon = new SqlConnection(ConnectionString);
				}
				else
				{
					string ConnectionString = "Server=" + hostName + ";" + "Integrated Security=SSPI;" + "Connection Timeout=" + timeout;
					if (username != null && password != null && username.Length > 0 && password.Length > 0)
						ConnectionString = "Server=" + hostName + ";" + "integrated security=False;" + "Connection Timeout=" + timeout + ";" + "User ID=" + username + ";" + "Password=" + password;
					SqlCon = new SqlConnection(ConnectionString);
				}

				SqlCon.Open();
				ConnectionSuccess = true;
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
				sqlError = e.ToString();
				ConnectionSuccess = false;
			}

		}

		/// <summary>
		/// The caller owns the returned open reader and must close it; any failure is printed and
		/// yields null.
		/// </summary>
		public SqlDataReader ExecuteQuery(string Query)
		{
			try
			{
				SqlCommand myCommand = new SqlCommand(Query, SqlCon);
				return myCommand.ExecuteReader();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
				return null;
			}
		}

		public bool ExecuteNonQuery(string commandtext)
		{
			if (ConnectionSuccess)
			{
				try
				{
					SqlCommand myCommand = new SqlCommand(commandtext, SqlCon);
					myCommand.ExecuteNonQuery();
				}
				catch (Exception)
				{
					return false;
				}

				return ConnectionSuccess;
			}
			else
				return false;
		}

		public bool QueryReturnsRows(string query)
		{
			SqlDataReader myReader = ExecuteQuery(query);
			if (myReader != null && myReader.HasRows)
			{
				myReader.Close();
				return true;
			}
			else
			{
				if (myReader != null)
					myReader.Close();
				return false;
			}
		}
		/// <summary>
		/// Returns column 0 of the first row, so a DBNull cell becomes an empty string. Returns
		/// null when there are no rows or the query failed.
		/// </summary>
		public string QueryReturnsFirstCell(string query)
		{
			SqlDataReader myReader = ExecuteQuery(query);
			if (myReader != null && myReader.HasRows)
			{
				myReader.Read();
				string cell = myReader.GetValue(0).ToString();
				myReader.Close();
				return cell;
			}
			else
			{
				if (myReader != null)
					myReader.Close();
				return null;
			}
		}
		/// <summary>
		/// Zero rows and a failed query both return null, so callers never get an empty table.
		/// </summary>
		public DataTable QueryReturnsTable(string query)
		{
			SqlDataReader myReader = ExecuteQuery(query);
			DataTable myTable = new DataTable();
			if (myReader != null && myReader.HasRows)
			{

				myTable.Load(myReader);
				myReader.Close();
				return myTable;
			}
			else if (myReader != null)
			{
				myReader.Close();
				return null;
			}
			else
				return null;
		}
    }
}
