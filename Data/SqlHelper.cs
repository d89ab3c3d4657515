/*
 * Runs text commands or stored procedures with optional parameters. PrepareCommand opens the
 * connection if needed, sets the command type and adds the non-null parameters. Each public method
 * then executes the command and clears its parameters so the SqlParameter objects can be reused.
 * The connection-string overloads create and dispose their own connection, except ExecuteReader,
 * which hands its connection to the reader.
 */
using System.Data;
using System.Data.SqlClient;

namespace ZenviVia.Data
{
	/// <summary>
	/// 执行SQL语句和存储过程(数据访问应用程序块的形式)
	/// </summary>
	public sealed class SqlHelper
	{
		private SqlHelper()
		{
		}

		private static SqlCommand PrepareCommand(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			// A connection the caller passes in already open stays open after the call, since only
			// the connection-string overloads dispose theirs.
			if (connection.State != ConnectionState.Open) connection.Open();
			SqlCommand command = new SqlCommand(commandText, connection);
			command.CommandType = commandType;
			if (commandParameters != null)
			{
				foreach (SqlParameter p in commandParameters)
				{
					// Null entries are skipped, so an array may contain optional gaps.
					if (p != null) command.Parameters.Add(p);
				}
			}
			return command;
		}

		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				return ExecuteNonQuery(connection, commandType, commandText, commandParameters);
			}
		}

		public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			SqlCommand command = PrepareCommand(connection, commandType, commandText, commandParameters);
			int result = command.ExecuteNonQuery();
			command.Parameters.Clear();
			return result;
		}

		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				SqlCommand command = PrepareCommand(connection, commandType, commandText, commandParameters);
				DataSet ds = new DataSet();
				// With no table name given, Fill creates the first table as "Table".
				new SqlDataAdapter(command).Fill(ds);
				command.Parameters.Clear();
				return ds;
			}
		}

		public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			SqlConnection connection = new SqlConnection(connectionString);
			try
			{
				SqlCommand command = PrepareCommand(connection, commandType, commandText, commandParameters);
				// CloseConnection closes the connection when the caller closes the reader; the
				// catch covers failures before a reader exists.
				SqlDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
				command.Parameters.Clear();
				return reader;
			}
			catch
			{
				connection.Close();
				throw;
			}
		}

		public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				SqlCommand command = PrepareCommand(connection, commandType, commandText, commandParameters);
				// Gives the first column of the first row, null when there are no rows, or DBNull
				// for a NULL cell.
				object result = command.ExecuteScalar();
				command.Parameters.Clear();
				return result;
			}
		}
	}
}
