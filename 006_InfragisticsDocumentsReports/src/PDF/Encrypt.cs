/*
 * Derives the owner entry, the user entry and the master key for PDF Standard-filter encryption,
 * and writes the matching Encrypt dictionary. CreateKeys pads both passwords to 32 bytes and turns
 * the owner password into an MD5-based key. That key encrypts the padded user password to give
 * OwnerKey. The user bytes, OwnerKey and a permission word are then hashed into MasterKey, and
 * UserKey is built from MasterKey; all three are stored on the Encryptor. Write reads OwnerKey and
 * UserKey back through writer.Encryptor, so CreateKeys must run first, and both methods need
 * _document set because they read its permissions.
 */
#region Using directives

using systemNS = global::System;
using System.IO;
using System.Security.Cryptography;

using Infragistics.Documents.Reports.PDF.Atoms;

#endregion // Using directives

namespace Infragistics.Documents.Reports.PDF
{
    internal class Encrypt : Object
    {
        /// <summary>
        /// Fixed 32 bytes that fill out a password shorter than 32 characters and replace a missing
        /// or empty one entirely; their MD5 also seeds the user-key step.
        /// </summary>
        private static readonly byte[] Padding = 
        {
            0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 
            0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08, 
            0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 
            0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A
        };

        private string        _owner;
        private string        _user;

        public Encrypt(string owner, string user)
        {
            // Without an owner password the user password serves as both, so the file never opens
            // with an empty owner password.
            _owner = owner != null ? owner : user;
            _user  = user;
        }

        public void CreateKeys(Encryptor  encryptor)
        {
            if (encryptor == null)
            {
                throw new systemNS.ArgumentNullException("encryptor");
            }

            systemNS.Text.Encoding
                asciiEncoding = systemNS.Text.Encoding.ASCII;

            int         count;
            byte[]      userBytes = new byte[32];

            if (_user != null)
            {
                count = _user.Length;
            }
            else
            {
                count = 0;
            }

            // Passwords become ASCII bytes and are cut at 32. For 'abc', bytes 0-2 hold the
            // password and the first 29 padding bytes fill bytes 3-31.
            if (count > 0)
            {
                systemNS.Array.Copy(asciiEncoding.GetBytes(_user), 0, userBytes, 0, systemNS.Math.Min(count, 32));

                if (count < 32)
                {
                    systemNS.Array.Copy(Padding, 0, userBytes, count, 32 - count);
                }
            }
            else
            {
                systemNS.Array.Copy(Padding, 0, userBytes, 0, 32);
            }

            byte[]      ownerBytes = new byte[32];

            if (_owner != null)
            {
                count = _owner.Length;
            }
            else
            {
                count = 0;
            }

            if (count > 0)
            {
                systemNS.Array.Copy(asciiEncoding.GetBytes(_owner), 0, ownerBytes, 0, systemNS.Math.Min(count, 32));

                if (count < 32)
                {
                    systemNS.Array.Copy(Padding, 0, ownerBytes, count, 32 - count);
                }
            }
            else
            {
                systemNS.Array.Copy(Padding, 0, ownerBytes, 0, 32);
            }

            MD5CryptoServiceProvider
                md5           = encryptor.MD5;
            byte[]      
                key = md5.ComputeHash(ownerBytes);

            // The owner key is MD5 of the padded owner bytes, rehashed 50 more times, giving 51
            // rounds and a 16-byte result.
            for (int i = 0 ; i < 50 ; i++)
            {
                key = md5.ComputeHash(key);
            }

            MemoryStream
                outSteam      = Cipher.Encrypt(userBytes, key, CipherType.Default);

            // Each of 19 further passes encrypts the previous output with the key, each byte
            // XOR-ed with the pass number 1 to 19. Position is reset so that every pass reads its
            // input from the start.
            for (int i = 1 ; i < 20 ; i++)
            {
                byte[]      xorKey = new byte[16];

                for (int j = 0 ; j < 16 ; j++)
                {
                    xorKey[j] = (byte) (key[j] ^ i);
                }

                outSteam.Position = 0;
                outSteam = Cipher.Encrypt(outSteam, xorKey, CipherType.Default);
            }

            encryptor.OwnerKey = outSteam.ToArray();

            uint        permissions;

            // This word is hashed into the master key, so it must stay in step with the /P value
            // that Write emits. Print alone gives 0xFFFFF0C0 | 0x4 | 0x800 = 0xFFFFF8C4. Either
            // Modify or Add sets bit 5.
            permissions  = 0xFFFFF0C0;

            if (_document.Permissions.Print)
            {
                permissions |= (1 << 2);
                permissions |= (1 << 11);
            }

            if (_document.Permissions.Modify)
            {
                permissions |= (1 << 3);
                permissions |= (1 << 5);
                permissions |= (1 << 8);
                permissions |= (1 << 10);
            }

            if (_document.Permissions.Copy)
            {
                permissions |= (1 << 4);
                permissions |= (1 << 9);
            }

            if (_document.Permissions.Add)
            {
                permissions |= (1 << 5);
            }

            outSteam = new MemoryStream();

            Writer outWriter = new Writer(outSteam);
            
            // The hash input is the 32 user bytes, then OwnerKey, then the permission word low
            // byte first; 0xFFFFF8C4 goes in as C4 F8 FF FF.
            outWriter.Write(userBytes);
            outWriter.Write(encryptor.OwnerKey);
            outWriter.Write((byte) permissions);
            outWriter.Write((byte) (permissions >> 8));
            outWriter.Write((byte) (permissions >> 16));
            outWriter.Write((byte) (permissions >> 24));
            
            outSteam.Position = 0;

            byte[]
                    md5Digest = md5.ComputeHash(outSteam);

            // The same 50 extra MD5 rounds as in the owner step. The 16-byte digest becomes
            // MasterKey, which Encryptor.UpdateKey later combines with each object id.
            for (int i = 0 ; i < 50 ; i++)
            {
                md5Digest = md5.ComputeHash(md5Digest);
            }

            encryptor.MasterKey = md5Digest;
            // For the user key, MD5 of the padding alone is encrypted with the master key and then
            // with 19 XOR-ed variants of it, in the same way as OwnerKey.
            key = md5.ComputeHash(Padding);
            outSteam = Cipher.Encrypt(key, md5Digest, CipherType.Default);

            for (int i = 1 ; i < 20 ; i++)
            {
                byte[]      xorKey = new byte[16];

                for (int j = 0 ; j < 16 ; j++)
                {
                    xorKey[j] = (byte) (md5Digest[j] ^ i);
                }

                outSteam.Position = 0;
                outSteam          = Cipher.Encrypt(outSteam, xorKey, CipherType.Default);
            }

            // Sixteen fresh random bytes are appended to the result, so UserKey differs on every
            // call even for the same passwords.
            byte[]      randomBytes = new byte[16];

            using (System.Security.Cryptography.RandomNumberGenerator randomNumberGenerator = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                randomNumberGenerator.GetBytes(randomBytes);
            }

            outSteam.Write(randomBytes, 0, randomBytes.Length);

            encryptor.UserKey = outSteam.ToArray();
        }

        public override void Write(Writer writer)
        {
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte) 10);

            Dictionary dictionary = new Dictionary();

            dictionary.WrapBound = 1;
            dictionary      .Add(new Name("Filter"), new Name("Standard"));
            dictionary      .Add(new Name("Length"), new Integer(128));

            // Computed by the same rules as in CreateKeys. It is written as a signed Integer, so
            // 0xFFFFF8C4 appears as -1852.
            uint permissions = 0xFFFFF0C0;

            // RC4 gets revision 3 and version 2. Any other cipher gets revision 4 and version 4,
            // plus a crypt filter StdCF using AESV2 with a 16-byte key for both strings and
            // streams.
            if    (_document.Cipher == CipherType.RC4)
            {
                dictionary.Add(new Name("R"), new Integer(3));
                dictionary.Add(new Name("V"), new Integer(2));
            }
            else
            {
                dictionary.Add(new Name("R"), new Integer(4));
                dictionary.Add(new Name("V"), new Integer(4));

                Dictionary subDictionary  = new Dictionary();

                subDictionary      .Add(new Name("Type"     ), new Name("CryptFilter"));
                subDictionary      .Add(new Name("AuthEvent"), new Name("DocOpen"));
                subDictionary      .Add(new Name("CFM"      ), new Name("AESV2"));
                subDictionary      .Add(new Name("Length"   ), new Integer(16));

                Dictionary topDictionary = new Dictionary();

                topDictionary      .Add(new Name("StdCF"    ), subDictionary);
                dictionary         .Add(new Name("CF"       ), topDictionary);
                dictionary         .Add(new Name("StrF"     ), new Name("StdCF"));
                dictionary         .Add(new Name("StmF"     ), new Name("StdCF"));
            }

            if (_document.Permissions.Print)
            {
                permissions |= (1 << 2);
                permissions |= (1 << 11);
            }

            if (_document.Permissions.Modify)
            {
                permissions |= (1 << 3);
                permissions |= (1 << 5);
                permissions |= (1 << 8);
                permissions |= (1 << 10);
            }

            if (_document.Permissions.Copy)
            {
                permissions |= (1 << 4);
                permissions |= (1 << 9);
            }

            if (_document.Permissions.Add)
            {
                permissions |= (1 << 5);
            }

            dictionary.Add(new Name("P"), new Integer((int)permissions));

            Encryptor encryptor = writer.Encryptor;
            
            // O and U are left out when the writer carries no Encryptor.
            if (encryptor != null)
            {
                dictionary.Add(new Name("O"), new Literal(encryptor.OwnerKey));
                dictionary.Add(new Name("U"), new Literal(encryptor.UserKey));
            }

            dictionary.Write(writer);

            writer.Write((byte) 10);
            writer.Write("endobj");
            writer.Write((byte) 10);
        }
    }
}
