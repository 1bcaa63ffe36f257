/*
 * Mirrors a fixed binary header that names the cipher, hash, key size and provider, followed by a
 * provider-name string. Read and Write walk the same field order; two reserved 32-bit words are
 * read and dropped, then written back as zero. The Create methods turn the stored algorithm ids
 * into .NET algorithm objects and hand unsupported ids to an optional callback.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Infragistics.Documents.Core.MsoCrypto
{
  struct EncryptionHeader
  {
    public EncryptionHeaderFlags Flags;
    public uint SizeExtra;
    // CAEXCryptoAlgorithmId
    public int AlgId;
    // CAEXHashAlgorithmId
    public int AlgIdHash;
    // CAEXKeyBitLength
    public uint KeySize;
    // CAEXProviderType
    public uint ProviderType;
    public string CSPName;

    /// <summary>
    /// Only the SHA-1 id is recognized; for any other id the callback runs if one is given, and
    /// null is returned if control comes back.
    /// </summary>
    public HashAlgorithm CreateHashAlgorithm(Action throwEncryptionAlgorithmNotSupportedException = null)
    {
      if (AlgIdHash == AlgIdHashSHA1)
        return CryptoUtilities.CreateSHA1();
      throwEncryptionAlgorithmNotSupportedException?.Invoke();
      return null;
    }
    /// <summary>
    /// Each AES id yields an AES instance with the matching key size. The RC4 id maps a stored
    /// KeySize of 0x28 to 0x80 and passes any other value through unchanged, zero included. Unknown
    /// ids go to the callback and then return null, as in CreateHashAlgorithm.
    /// </summary>
    public SymmetricAlgorithm CreateEncryptionAlgorithm(Action throwEncryptionAlgorithmNotSupportedException = null)
    {
      switch (AlgId)
      {
        case AlgIdAES128:
          var aes = CryptoUtilities.CreateAes();
          aes.KeySize = 128;
          return aes;
        case AlgIdAES192:
          var aes192 = CryptoUtilities.CreateAes();
          aes192.KeySize = 192;
          return aes192;
        case AlgIdAES256:
          var aes256 = CryptoUtilities.CreateAes();
          aes256.KeySize = 256;
          return aes256;
        case AlgIdRC4:
          return new RC4Algorithm { KeySize = KeySize == 0x28 ? 0x80 : (int)KeySize };
      }
      throwEncryptionAlgorithmNotSupportedException?.Invoke();
      return null;
    }
    public const int AlgIdAES128 = 0x660E;
    public const int AlgIdAES192 = 0x660F;
    public const int AlgIdAES256 = 0x6610;
    public const int AlgIdRC4 = 0x6801;
    public const int AlgIdHashSHA1 = 0x8004;

    public static EncryptionHeader Read(BinaryReader reader)
    {
      var result = new EncryptionHeader();
      // The raw uint becomes Flags through the implicit conversion on EncryptionHeaderFlags.
      result.Flags = reader.ReadUInt32();
      result.SizeExtra = reader.ReadUInt32();
      result.AlgId = reader.ReadInt32();
      result.AlgIdHash = reader.ReadInt32();
      result.KeySize = reader.ReadUInt32();
      result.ProviderType = reader.ReadUInt32();
      reader.ReadUInt32(); // Reserved1
      reader.ReadUInt32(); // Reserved2
      result.CSPName = Utilities.ReadNullTerminatedUnicodeString(reader);
      return result;
    }
    public void Write(BinaryWriter writer)
    {
      writer.Write(Flags.ValuesRaw);
      writer.Write(SizeExtra);
      writer.Write(AlgId);
      writer.Write(AlgIdHash);
      writer.Write(KeySize);
      writer.Write(ProviderType);
      writer.Write(0);
      writer.Write(0);
      Utilities.WriteNullTerminatedUnicodeString(writer, CSPName);
    }
  }
}
