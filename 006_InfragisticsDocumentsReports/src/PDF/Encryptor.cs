/*
 * Holds the shared MD5 instance and the key material for one document's encryption.
 * Encrypt.CreateKeys fills OwnerKey, UserKey and MasterKey, and UpdateKey derives from MasterKey
 * the per-object Key, which is read back after each call.
 */
#region Using directives

using systemNS = global::System;
using System.IO;
using System.Security.Cryptography;

#endregion // Using directives

namespace Infragistics.Documents.Reports.PDF
{
    internal class Encryptor
    {
        private MD5CryptoServiceProvider _md5;
        private byte[] _ownerKey;
        private byte[] _userKey;
        private byte[] _masterKey;
        /// <summary>
        /// The per-object key from the latest UpdateKey call; it is null before the first call.
        /// </summary>
        private byte[] _key;
        private PdfDocument _document;

        public Encryptor(PdfDocument document)
        {
            if (document == null)
            {
                throw new systemNS.ArgumentNullException("document");
            }

            _document = document;
            _md5      = new MD5CryptoServiceProvider();
        }

        public PdfDocument Document
        {
            get
            {
                return _document;
            }
        }

        public byte[] Key
        {
            get
            {
                return _key;
            }
        }

        public byte[] MasterKey
        {
            get
            {
                return _masterKey;
            }

            set
            {
                _masterKey = value;
            }
        }

        public MD5CryptoServiceProvider MD5
        {
            get
            {
                return _md5;
            }
        }

        public byte[] OwnerKey
        {
            get
            {
                return _ownerKey;
            }

            set
            {
                _ownerKey = value;
            }
        }

        public byte[] UserKey
        {
            get
            {
                return _userKey;
            }

            set
            {
                _userKey = value;
            }
        }

        /// <summary>
        /// MasterKey must be set first. The hash input is the master key, then the low three bytes
        /// of id low byte first, then two zero bytes matching the generation 0 that every object
        /// header writes, then four more fixed bytes for AES. An id of 0x012345 contributes 45 23
        /// 01; bits above the low 24 are not used.
        /// </summary>
        public void UpdateKey(int id)
        {
            MemoryStream    stream = new MemoryStream();
            Writer          writer = new Writer(stream);

            writer.Write(_masterKey);

            writer.Write((byte) id);
            writer.Write((byte) (id >> 8));
            writer.Write((byte) (id >> 16));

            writer.Write((byte) 0);
            writer.Write((byte) 0);

            if (_document.Cipher == CipherType.AES)
            {
                writer.Write((byte) 0x73);
                writer.Write((byte) 0x41);
                writer.Write((byte) 0x6C);
                writer.Write((byte) 0x54);
            }


            stream.Position = 0;
            // An MD5 digest is 16 bytes, so Key is always 16 bytes long.
            _key = _md5.ComputeHash(stream);
        }
    }
}
