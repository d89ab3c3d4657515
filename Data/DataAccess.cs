/*
 * Runs SQL against the database named by SystemConfig.ConnectionString. Methods that use Open get
 * a fresh connection and close it before returning. The reader methods are the exception: they
 * pass the connection to the SqlDataReader through CommandBehavior.CloseConnection. Many helpers
 * join caller-supplied SQL fragments such as columns, table, where and set clauses into the
 * statement text as given. insertUser and the procedure methods use SqlParameter values instead.
 * The instance holds no state, so Close and Dispose have nothing to release.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Role;

namespace ZenviVia.Data
{
	/// <summary>
	/// 数据访问类:每次调用打开并关闭自己的连接,返回的SqlDataReader关闭时关闭其连接
	/// </summary>
	public class DataAccess : IDisposable
	{
		public DataAccess()
		{
		}

		/// <summary>
		/// Returns an opened connection that the caller owns: it must be closed by a using block or
		/// by closing a CloseConnection reader.
		/// </summary>
		private static SqlConnection Open()
		{
			SqlConnection conn = new SqlConnection(SystemConfig.ConnectionString);
			conn.Open();
			return conn;
		}

		/// <summary>
		/// Returns the affected row count; the using block disposes the connection even when the
		/// command throws.
		/// </summary>
		private static int Execute(string sql)
		{
			using (SqlConnection conn = Open())
			{
				return new SqlCommand(sql, conn).ExecuteNonQuery();
			}
		}

		public DataSet getDataSet(string sql)
		{
			return getDataSet(sql, "Table");
		}

		public DataSet getDataSet(string sql, string tableName)
		{
			using (SqlConnection conn = Open())
			{
				DataSet ds = new DataSet();
				// Fill loads every row before the using block closes the connection, so the
				// DataSet is used disconnected; the DataTable takes tableName.
				new SqlDataAdapter(sql, conn).Fill(ds, tableName);
				return ds;
			}
		}

		public DataSet getDataSet(string columns, string table, string where)
		{
			return GetDataSet(columns, table, where);
		}

		/// <summary>
		/// SELECT columns FROM table WHERE where,结果表以table命名
		/// </summary>
		public DataSet GetDataSet(string columns, string table, string where)
		{
			// WHERE is always appended, so callers pass a filter even when they want all rows,
			// e.g. Customer.GetCustomerType passes "1=1 ORDER BY CustomerTypeID".
			return getDataSet("SELECT " + columns + " FROM " + table + " WHERE " + where, table.Trim());
		}

		public SqlDataReader GetSqlDataReader(string sql)
		{
			SqlConnection conn = Open();
			try
			{
				// The reader owns the connection from here, so the caller must close the reader or
				// the connection stays open.
				return new SqlCommand(sql, conn).ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				// No reader exists to close the connection after a failure, so it is closed here
				// before rethrowing.
				conn.Close();
				throw;
			}
		}

		public SqlDataReader GetSqlDataReader(string columns, string table, string where)
		{
			return GetSqlDataReader("SELECT " + columns + " FROM " + table + " WHERE " + where);
		}

		public void GetSqlDataReader(string sql, out SqlDataReader dr)
		{
			dr = GetSqlDataReader(sql);
		}

		public bool UpdateRow(string sql)
		{
			return Execute(sql) > 0;
		}

		public bool UpdateRow(string table, string setAndWhere)
		{
			// setAndWhere holds both the SET list and any WHERE, e.g. "Name='a' WHERE ID=3"; with
			// no WHERE every row of the table is updated.
			return UpdateRow("UPDATE " + table + " SET " + setAndWhere);
		}

		public bool insertRow(string table, string columns, string values)
		{
			// values must already be SQL literals in the same order as columns.
			return Execute("INSERT INTO " + table + " (" + columns + ") VALUES (" + values + ")") > 0;
		}

		public bool insertUser(string userName, string password, string email, string question, string answer, string deptCode, string trueName)
		{
			SqlParameter[] p = {
				MakeInParam("@UserName", SqlDbType.NVarChar, 50, userName),
				MakeInParam("@Password", SqlDbType.NVarChar, 100, password),
				MakeInParam("@Email", SqlDbType.NVarChar, 100, email),
				MakeInParam("@Question", SqlDbType.NVarChar, 100, question),
				MakeInParam("@Answer", SqlDbType.NVarChar, 100, answer),
				MakeInParam("@DeptCode", SqlDbType.NVarChar, 50, deptCode),
				MakeInParam("@TrueName", SqlDbType.NVarChar, 50, trueName)};
			return SqlHelper.ExecuteNonQuery(SystemConfig.ConnectionString, CommandType.Text,
				"INSERT INTO oaUsers (UserName,Password,Email,Question,Answer,DeptCode,TrueName) VALUES (@UserName,@Password,@Email,@Question,@Answer,@DeptCode,@TrueName)", p) > 0;
		}

		public void DeleteRow(string id, string keyColumn, string table)
		{
			DeleteRows(new string[] { id }, keyColumn, table);
		}

		public void DeleteRows(string[] ids, string keyColumn, string table)
		{
			if (ids == null || ids.Length == 0) return;
			string[] quoted = new string[ids.Length];
			// Each id becomes a quoted literal with inner quotes doubled, e.g. ["3","O'N"] gives
			// IN ('3','O''N'); a null element throws NullReferenceException before any SQL runs.
			for (int i = 0; i < ids.Length; i++) quoted[i] = "'" + ids[i].Replace("'", "''") + "'";
			Execute("DELETE FROM " + table + " WHERE " + keyColumn + " IN (" + string.Join(",", quoted) + ")");
		}

		public SqlParameter MakeInParam(string name, SqlDbType type, int size, object value)
		{
			SqlParameter p = new SqlParameter(name, type, size);
			// Null becomes DBNull.Value so SQL NULL is sent; a plain null Value would leave the
			// parameter without a value.
			p.Value = value ?? DBNull.Value;
			return p;
		}

		public SqlParameter MakeOutParam(string name, SqlDbType type, int size)
		{
			SqlParameter p = new SqlParameter(name, type, size);
			p.Direction = ParameterDirection.Output;
			return p;
		}

		private static SqlCommand ProcCommand(string procName, SqlParameter[] prams, SqlConnection conn)
		{
			SqlCommand cmd = new SqlCommand(procName, conn);
			cmd.CommandType = CommandType.StoredProcedure;
			if (prams != null)
			{
				foreach (SqlParameter p in prams) cmd.Parameters.Add(p);
			}
			return cmd;
		}

		/// <summary>
		/// 执行存储过程,返回存储过程的返回值
		/// </summary>
		public int RunProc(string procName, SqlParameter[] prams)
		{
			using (SqlConnection conn = Open())
			{
				SqlCommand cmd = ProcCommand(procName, prams, conn);
				// Added after the caller's parameters; after execution it receives the procedure's
				// RETURN code, and 0 is returned if none comes back.
				SqlParameter ret = cmd.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int));
				ret.Direction = ParameterDirection.ReturnValue;
				cmd.ExecuteNonQuery();
				// Clearing detaches the caller's SqlParameter objects, since one parameter can sit
				// in only one collection, so they can be reused.
				cmd.Parameters.Clear();
				return ret.Value == null || ret.Value == DBNull.Value ? 0 : (int)ret.Value;
			}
		}

		public void RunProc(string procName, SqlParameter[] prams, out SqlDataReader dataReader)
		{
			SqlConnection conn = Open();
			try
			{
				SqlCommand cmd = ProcCommand(procName, prams, conn);
				dataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
				cmd.Parameters.Clear();
			}
			catch
			{
				conn.Close();
				throw;
			}
		}

		/// <summary>
		/// 记录数,flag为"1"时按主键去重计数
		/// </summary>
		public int RunProcPageCount(string table, string key, string flag, string where)
		{
			// For example, table "oaSMS", key "SMSID", flag "1" and an empty where give SELECT
			// COUNT(DISTINCT SMSID) FROM oaSMS; the single cell is the count.
			DataSet ds = getDataSet("SELECT COUNT(" + (flag == "1" ? "DISTINCT " : "") + key + ") FROM " + table + Where(where));
			return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
		}

		/// <summary>
		/// 分页列表:order为"0"时按主键降序,distinct为"1"时去重,pageIndex从1开始
		/// </summary>
		public DataSet RunProcPageList(string table, string columns, int pageSize, int pageIndex, string key, string order, string distinct, string where)
		{
			string sql = "SELECT " + (distinct == "1" ? "DISTINCT " : "") + columns + " FROM " + table + Where(where)
				+ " ORDER BY " + key + (order == "0" ? " DESC" : " ASC");
			using (SqlConnection conn = Open())
			{
				DataSet ds = new DataSet();
				// The adapter skips (pageIndex-1)*pageSize rows on the client, e.g. pageIndex 3
				// and pageSize 20 start at record 40 and take 20; pageIndex 0 or below acts as 1.
				new SqlDataAdapter(sql, conn).Fill(ds, Math.Max(pageIndex - 1, 0) * pageSize, pageSize, table.Trim());
				return ds;
			}
		}

		private static string Where(string where)
		{
			// A null or whitespace-only filter adds no WHERE clause.
			return where == null || where.Trim().Length == 0 ? "" : " WHERE " + where;
		}

		public int ExecuteNonQuery(string sql)
		{
			return Execute(sql);
		}

		public DataSet ExecuteDataSet(string sql)
		{
			return getDataSet(sql);
		}

		public void Close()
		{
		}

		public void Dispose()
		{
			Close();
		}
	}
}
