/*
 * Carries a length-prefixed salt, a 16-byte encrypted verifier, a hash size and an encrypted
 * verifier hash, in that stored order. Read takes the encrypted-hash length from the caller rather
 * than from VerifierHashSize, and Write emits the arrays as they are, so the caller keeps the
 * sizes consistent.
 */
using System.IO;

namespace Infragistics.Documents.Core.MsoCrypto
{
  struct EncryptionVerifier
  {
    public byte[] Salt;
    public byte[] EncryptedVerifier;
    public uint VerifierHashSize;
    public byte[] EncryptedVerifierHash;

    /// <summary>
    /// Leaves both encrypted arrays null; they must be filled before Write, since BinaryWriter
    /// rejects a null array.
    /// </summary>
    public EncryptionVerifier(byte[] salt, uint verifierHashSize)
    {
      Salt = salt;
      VerifierHashSize = verifierHashSize;
      EncryptedVerifier = null;
      EncryptedVerifierHash = null;
    }

    public static EncryptionVerifier Read(BinaryReader reader, int encryptedVerifierHashSize)
    {
      var result = new EncryptionVerifier();
      uint saltLength = reader.ReadUInt32();
      result.Salt = reader.ReadBytes((int)saltLength);
      // The encrypted verifier has a fixed length of 16 bytes with no prefix, and Write does not
      // check its size.
      result.EncryptedVerifier = reader.ReadBytes(16);
      result.VerifierHashSize = reader.ReadUInt32();
      result.EncryptedVerifierHash = reader.ReadBytes(encryptedVerifierHashSize);
      return result;
    }
    public void Write(BinaryWriter writer)
    {
      writer.Write((uint)Salt.Length);
      writer.Write(Salt);
      writer.Write(EncryptedVerifier);
      writer.Write(VerifierHashSize);
      writer.Write(EncryptedVerifierHash);
    }
  }
}
