using System;
using System.Data;
using System.Data.SQLite;
using Microsoft.Data.Sqlite;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
	/// <summary>
	/// Forward-only reader over one query; Close must be called to release the reader and the
	/// command.
	/// </summary>
	public class EMSQLiteStatement
	{
		public static EMSQLiteStatement FromQuerySQL(SqliteConnection conn, string sql)
		{
			return new EMSQLiteStatement (conn, sql);
		}

		/// <summary>
		/// Runs the query at once; on an exception it releases whatever was created and lets the
		/// exception propagate.
		/// </summary>
		public EMSQLiteStatement (SqliteConnection conn, string sql)
		{
			bool success = false;
			try {
				_command = conn.CreateCommand();
				_command.CommandText = sql;
				_reader = _command.ExecuteReader();
				success = true;
			} finally {
				if (!success) {
					this.Close();
				}
			}
		}

		public bool MoveNext()
		{
			return _reader.Read();
		}

		public string GetString(int columnIndex)
		{
			// SQL NULL comes back as null instead of throwing.
			if (!_reader.IsDBNull(columnIndex))
				return _reader.GetString(columnIndex);

			return null;
		}

		public DateTime? GetDateTime(int columnIndex)
		{
			if (_reader.IsDBNull(columnIndex))
				return null;

			// el SQLite C# enforza a tratar todas las fechas en UTC, nosotros usamos 1970 como base, y guardamos el long de la fecha en milisegundos desde 1970
			long ticks = _reader.GetInt64(columnIndex);
			return EMSQLiteUtils.date1970.AddMilliseconds(ticks);
		}

		public void Close()
		{
			if (_reader != null)
				_reader.Close();
			if (_command != null)
				_command.Dispose();
		}

		SqliteCommand _command;
		SqliteDataReader _reader;
	}
}
