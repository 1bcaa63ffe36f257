/*
 * Keeps process-wide state for local databases: a list of registered database paths and the cached
 * encryption password. GetDbEncryptionPassword resolves the password once into the static
 * dbPassword: a non-empty CacheEncryptionPassword from settings wins; otherwise a stored key is
 * loaded, or a random one is created and saved, and then hashed by GenerateDbEncryptionPassword.
 * The two CPList instances made in the static constructor serve only as lock objects passed to
 * NativeDataLayerUtility.Lock.
 */
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer
{
    public class LocalDbManager
    {
        /// <summary>
        /// Paths added by RegisterDatabase; created on the first registration, so it is null until
        /// then.
        /// </summary>
        private static CPList registeredDatabases;
        protected static string dbPassword;
        private static readonly CPList locker;
        private static readonly CPList dbPasswordLocker;

        #region Public Static Methods

        static LocalDbManager()
        {
            locker = new CPList();
            dbPasswordLocker = new CPList();
        }

        public static void RegisterDatabase(string path)
        {
            // Creation and the duplicate check both run inside the block passed to Lock with
            // locker, so concurrent first registrations don't build two lists, and a path given
            // twice is stored once.
            NativeDataLayerUtility.Lock(locker, new DataLayerLockBlock(() =>
            {
                if (registeredDatabases == null)
                {
                    registeredDatabases = new CPList();
                }

                if (!registeredDatabases.Contains(path))
                {
                    registeredDatabases.Add(path);
                }
            }));
        }

        public static bool IsDbEncryptionEnabled(IDataLayerContext context)
        {
            return context.Settings.General.DbEncryptionEnabled;
        }

        public static string GetDbEncryptionPassword(IDataLayerContext context)
        {
            // Once set, the static dbPassword is returned on every later call, so changes to the
            // settings or the stored key are not seen afterwards in this process.
            if (dbPassword == null)
            {
                // A non-empty password from settings is used as it is, without hashing; null and
                // "" both fall through to the stored key.
                if(context.Settings.General.CacheEncryptionPassword != null && context.Settings.General.CacheEncryptionPassword != "")
                {
                    dbPassword = context.Settings.General.CacheEncryptionPassword;
                }
                else
                {
                    NativeDataLayerUtility.Lock(dbPasswordLocker, new DataLayerLockBlock(() =>
                    {
                        string keybase = NativeEncodingSupport.LoadEncryptionKey(context);
                        if (keybase == null)
                        {
                            // The key is 32 random bytes written as hexadecimal text.
                            byte[] keyBytes = new byte[32];
                            System.Security.Cryptography.RandomNumberGenerator.Fill(keyBytes);
                            string key = System.BitConverter.ToString(keyBytes).Replace("-", "");
                            // If saving fails, keybase stays null, dbPassword stays null and this
                            // call returns null; the next call tries again.
                            if (NativeEncodingSupport.SaveEncryptionKey(context, key))
                            {
                                keybase = key;
                            }
                        }

                        if (keybase != null)
                        {
                            dbPassword = GenerateDbEncryptionPassword(keybase);
                        }
                    }));
                }
                
            }
            return dbPassword;
        }

        private static string GenerateDbEncryptionPassword(string keybase)
        {
            string generated = keybase;
            // Worked example: a keybase of "1000" becomes "43000", and the hash input is
            // "ReportPlus_43000_Reveal"; a key with letters, such as generated hex text, is hashed
            // as it stands.
            if (NativeStringUtility.IsNumeric(keybase))
            {
                int numKey = NativeDataLayerUtility.ToInt(keybase, -1);
                if (numKey != -1)
                {
                    // The largest numeric key, 999998 × 43 = 42999914, stays within int range.
                    generated = NativeDataLayerUtility.IntToString(numKey * 43);
                }
            }
            return NativeEncodingSupport.Sha256Hash("ReportPlus_" + generated + "_Reveal");
        }
        #endregion
    }
}
