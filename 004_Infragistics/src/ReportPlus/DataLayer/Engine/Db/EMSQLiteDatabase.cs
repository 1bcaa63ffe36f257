using System;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
	public class EMSQLiteDatabase
	{
		public EMSQLiteDatabase(String dbPath) : this(dbPath, null, null)
		{
		}

		public EMSQLiteDatabase(String dbPath, String password, IDataLayerContext dataLayerContext)
		{
			_dbPath = dbPath;
			_password = password;
		}

		private String _dbPath;
		private readonly String _password;

		public EMSQLiteDatabaseConnection OpenConnection()
		{
			// Only the path goes into the connection string; every call opens a new connection
			// that the caller must close.
			EMSQLiteDatabaseConnection conn = new EMSQLiteDatabaseConnection(new Microsoft.Data.Sqlite.SqliteConnection(String.Format("Data Source={0};", this._dbPath)));
			conn.Open();
			return conn;
		}

		/// <summary>
		/// The connection is closed even when block throws.
		/// </summary>
		public bool ExecuteWithConnection(ExecuteWithConnectionDelegate block)
		{
			var conn = this.OpenConnection();
			try
			{
				return block(conn);
			}
			finally
			{
				conn.Close();
			}
		}
	}

}
