/*
 * Wraps one Microsoft.Data.Sqlite connection and supplies the execution hooks its base class
 * needs, so shared helpers such as user-version handling and REPLACE upserts run on it. Each query
 * gets its own command, disposed once it finishes, while reads go through EMSQLiteStatement.
 * Callers open and close the connection themselves.
 */
using System;
using System.Data.SQLite;
using Infragistics.ReportPlus.DataLayer.Api;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
	public class EMSQLiteDatabaseConnection : EMSQLiteDatabaseConnectionBase
	{
		public EMSQLiteDatabaseConnection(SqliteConnection conn)
		{
			_conn = conn;
		}

		private SqliteConnection _conn;

		public void Open()
		{
			_conn.Open();
		}

		public void Close()
		{
			_conn.Close();
		}

		protected override object ExecuteScalar(string query)
		{
			using (var cmd = _conn.CreateCommand())
			{
				cmd.CommandText = query;
				return cmd.ExecuteScalar();
			}
		}

		/// <summary>
		/// A null scalar result counts as 0.
		/// </summary>
		protected override int CastToInt(object result)
		{
			if(result != null)
				return Convert.ToInt32(result);
			return 0;
		}

		public override EMSQLiteStatement CreateStatementFromQuerySQL(string query)
		{
			return EMSQLiteStatement.FromQuerySQL(_conn, query);
		}

		/// <summary>
		/// Commits when block returns normally; if block throws, the finally block rolls back and
		/// the exception propagates.
		/// </summary>
		public void ExecuteInTransaction(ExecutionBlock block)
		{
			using (var transaction = _conn.BeginTransaction())
			{
				bool didCommit = false;
				try
				{
					block();
					transaction.Commit();
					didCommit = true;
				}
				finally
				{
					if (!didCommit)
						transaction.Rollback();
				}
			}
		}

		public override int ExecuteNonQuery(string sql)
		{
			return ExecuteNonQuery(sql, null);
		}

		public override int ExecuteNonQuery(string sql, CPList parameters)
		{
			using (var cmd = _conn.CreateCommand())
			{
				cmd.CommandText = sql;

				if (parameters != null)
				{
					for (int i = 0; i < parameters.Count; i++)
					{
						// Positional parameters are named @p0, @p1 and so on, so the SQL must
						// refer to them by those names.
						cmd.Parameters.AddWithValue("@p" + i.ToString(), parameters[i]);
					}
				}
				return cmd.ExecuteNonQuery();
			}
		}

		protected override int InsertOrUpdate(CPList columnNames, CPList columnValues, string sql)
		{
			using (var cmd = _conn.CreateCommand())
			{
				cmd.CommandText = sql;
				for (var i = 0; i < columnValues.Count; i++)
				{
					var obj = columnValues[i];
					// Each value binds to @ plus the column at the same index, matching the
					// placeholders GetInsertOrUpdateSQL generates.
					string paramName = "@" + columnNames[i];
					// A DateTime is stored as milliseconds since EMSQLiteUtils.date1970, so a
					// value one day after it is stored as 86400000; EMSQLiteStatement.GetDateTime
					// reads that same form back.
					if (obj != null && obj.GetType() == typeof(DateTime))
					{
						long epochTicks = (long)((DateTime)obj - EMSQLiteUtils.date1970).TotalMilliseconds;
						cmd.Parameters.AddWithValue(paramName, epochTicks);
					}
					else
					{
						cmd.Parameters.AddWithValue(paramName, obj);
					}
				}
				return cmd.ExecuteNonQuery();
			}
		}
	}
}
