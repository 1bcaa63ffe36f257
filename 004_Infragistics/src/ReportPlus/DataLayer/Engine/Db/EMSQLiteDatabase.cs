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
			// The path and, when set, the password go into the connection string; every call opens a new connection
			// that the caller must close.
			var builder = new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder { DataSource = this._dbPath };
			if (!String.IsNullOrEmpty(this._password))
			{
				builder.Password = this._password;
			}
			EMSQLiteDatabaseConnection conn = new EMSQLiteDatabaseConnection(new Microsoft.Data.Sqlite.SqliteConnection(builder.ToString()));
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
