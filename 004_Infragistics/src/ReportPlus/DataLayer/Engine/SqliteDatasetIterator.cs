/*
 * Reads a storage's rows one at a time. The storage sets command and reader, and each MoveNext
 * advances the reader. The getters read the current row by column index and turn database NULL
 * into NaN or null. Dates are read as fractional or whole seconds, depending on the flag given at
 * construction.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class SqliteDatasetIterator : IDatasetIterator
    {
        private bool tsSubSecond;

        public SqliteDatasetIterator(bool tsSubSecond)
        {
            this.tsSubSecond = tsSubSecond;
        }

        internal DbCommand command;
        internal DbDataReader reader;

        /// <summary>
        /// Returns 1 while a row is available and 0 at the end. Reaching the end closes the reader
        /// and disposes the command, so no getter may be called after that.
        /// </summary>
        public int MoveNext(DataLayerErrorBlock errorHandler)
        {
            var open = reader.Read();
            if (!open)
            {
                CleanUp();
                return 0;
            }
            return 1;
        }

        public double GetNumberValue(int field)
        {
            if (reader.IsDBNull(field))
                return double.NaN;
            return reader.GetDouble(field);
        }

        public object GetObjectValue(int field)
        {
            if (reader.IsDBNull(field))
                return null;
            return reader[field];
        }

        public DateTime? GetDateTimeValue(int field)
        {
            if (reader.IsDBNull(field))
                return null;
            return SqliteDatasetStorage.DateTime(reader, field, tsSubSecond);
        }

        /// <summary>
        /// Called at the end of reading and by the storage on failure or close; the null checks and
        /// resets let it run more than once.
        /// </summary>
        public void CleanUp()
        {
            if(reader != null){
                reader.Close();
                reader = null;
            }
            if(command != null){
                command.Dispose();
                command = null;
            }
        }
    }
}
