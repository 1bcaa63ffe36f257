/*
 * Computes SHA-256 hex digests, decodes Base64, and keeps small strings as UTF-8 files in the
 * per-user, per-assembly isolated store. The encryption key is one such entry: LoadEncryptionKey
 * and SaveEncryptionKey pass the fixed name "EncryptionKey" to the generic load and save, so both
 * use the same file. Saves overwrite the file and report any failure as false rather than
 * throwing. Loads report a missing file or any error as null.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Text;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Hashing and Base64 helpers, and small values kept between runs in the user's isolated
    /// storage (such as the key the local database password is derived from).
    /// </summary>
    public class NativeEncodingSupport
    {
        /// <summary>
        /// The file name the key is stored under; a key saved under another name would not be found
        /// by LoadEncryptionKey.
        /// </summary>
        private const string EncryptionKeyName = "EncryptionKey";

        public static string Sha256Hash(string value)
        {
            using (var sha = SHA256.Create())
            {
                // A null value throws from Encoding.UTF8.GetBytes; nothing here catches it.
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(value));
                // SHA-256 gives 32 bytes, and each becomes two lowercase hex digits, so the result
                // is always 64 characters (byte 0x0A gives "0a").
                var sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        public static byte[] Base64Decode(string value)
        {
            // Text that is not valid Base64 throws FormatException to the caller.
            return Convert.FromBase64String(value);
        }

        public static string LoadEncryptionKey(IDataLayerContext context)
        {
            return LoadFromIsolatedStorageFile(EncryptionKeyName);
        }

        public static bool SaveEncryptionKey(IDataLayerContext context, string key)
        {
            return SaveToIsolatedStorageFile(EncryptionKeyName, key);
        }

        /// <summary>
        /// The stored value, or null when there is none or it cannot be read.
        /// </summary>
        public static string LoadFromIsolatedStorageFile(string name)
        {
            try
            {
                // The store is scoped to the current user and this assembly, so another user or
                // assembly sees a different set of files.
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    if (!store.FileExists(name))
                        return null;
                    using (var stream = store.OpenFile(name, FileMode.Open, FileAccess.Read))
                    using (var reader = new StreamReader(stream, Encoding.UTF8))
                    {
                        // Returns the whole file as one string, exactly as
                        // SaveToIsolatedStorageFile wrote it.
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool SaveToIsolatedStorageFile(string name, string value)
        {
            try
            {
                // FileMode.Create replaces an existing file of the same name, so a save always
                // overwrites rather than appends.
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
                using (var stream = store.OpenFile(name, FileMode.Create, FileAccess.Write))
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
                {
                    writer.Write(value);
                }
                // Reached only after the writer is disposed, which flushes it, so a write or flush
                // failure lands in the catch and returns false.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
