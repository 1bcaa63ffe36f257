/*
 * Gives a subclass one lazily created database at its DBPath. The first GetDB makes the folder and
 * opens the file; when user_version is below 1, it also runs the subclass schema and sets the
 * version, both inside one transaction. ResetDB only drops the cached handle.
 */
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
    public abstract class EMSQLiteDatabaseHelperBase
    {
        protected abstract string DBPath
        {
            get;
        }

        private static readonly int DB_FIRST_VERSION = 1;

        private EMSQLiteDatabase _dbLazy;

        /// <summary>
        /// Pass true when DBPath depends on subclass fields, because an eager GetDB here runs
        /// before the subclass constructor body.
        /// </summary>
        protected EMSQLiteDatabaseHelperBase(bool initLazy)
        {
            if (!initLazy)
                GetDB();
        }
        /// <summary>
        /// Has no lock of its own; if setup throws, the field stays null and the next call retries.
        /// </summary>
        protected EMSQLiteDatabase GetDB()
        {
            if (_dbLazy == null)
            {
                _dbLazy = SetupDb();
            }
            return this._dbLazy;
        }

        /// <summary>
        /// The next GetDB sets the database up again, folder and schema included.
        /// </summary>
        protected void ResetDB()
        {
            _dbLazy = null;
        }

        private EMSQLiteDatabase SetupDb()
        {
            NativeFileUtility.CreateDirectory(NativeStringUtility.RemoveLastPathComponent(DBPath));
            var db = new EMSQLiteDatabase(DBPath);

            var conn = db.OpenConnection();
            try
            {
                // Schema and version commit together, so a failure leaves the version at 0 and the
                // next setup creates the schema again.
                if (conn.GetUserVersion() < DB_FIRST_VERSION)
                {
                    conn.ExecuteInTransaction(() =>
                    {
                        CreateDatabaseSchemaInTx(conn);

                        conn.SetUserVersion(DB_FIRST_VERSION);
                    });
                }

                return db;

            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Must run its statements on the given connection so they join the open transaction.
        /// </summary>
        protected abstract void CreateDatabaseSchemaInTx(EMSQLiteDatabaseConnection db);
    }
}
