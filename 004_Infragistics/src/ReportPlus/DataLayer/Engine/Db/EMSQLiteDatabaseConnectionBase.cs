namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
	public abstract class EMSQLiteDatabaseConnectionBase
	{
		protected abstract object ExecuteScalar(string query);
		public abstract int ExecuteNonQuery(string sql);
		public abstract int ExecuteNonQuery(string sql, CPList parameters);
		protected abstract int CastToInt(object scalarResult);
		public abstract EMSQLiteStatement CreateStatementFromQuerySQL(string query);

		/// <summary>
		/// A freshly created SQLite file reports user_version 0.
		/// </summary>
		public int GetUserVersion()
		{
			var result = ExecuteScalar("PRAGMA user_version;");
			return CastToInt(result);
		}

		public void SetUserVersion(int uv)
		{
			ExecuteNonQuery("PRAGMA user_version=" + uv.ToString() + ";");
		}



		public static string GetInsertOrUpdateSQL(string table, CPList columnNames)
		{
			string sql = "REPLACE INTO `" + table + "` (";
			for (int x = 0; x < columnNames.Count; x++)
			{
				if (x > 0) sql += ", ";
				sql += "`" + (string)columnNames[x] + "`";
			}
			sql += ") VALUES (";
			for (int x = 0; x < columnNames.Count; x++)
			{
				if (x > 0) sql += ", ";
				sql += "@" + (string)columnNames[x];
			}
			sql += ")";
			return sql;
		}

		/// <summary>
		/// The column list and value list must line up by index, because the subclass binds each
		/// value to @ plus its column.
		/// </summary>
		public int InsertOrUpdate(string table, CPList columnNames, CPList columnValues)
		{
			string sql = GetInsertOrUpdateSQL(table, columnNames);

			return this.InsertOrUpdate(columnNames, columnValues, sql);
		}
		protected abstract int InsertOrUpdate(CPList columnNames, CPList columnValues, string sql);
	}
}
