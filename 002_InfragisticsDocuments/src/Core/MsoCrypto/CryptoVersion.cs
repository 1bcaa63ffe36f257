/*
 * Holds a major/minor version pair read from or written to encryption data and classifies it by
 * scheme. The named statics give single canonical pairs, while the Is* properties accept several
 * majors, so a version that was read can satisfy a predicate without equaling any static.
 * RC4CryptoAPI and Standard are the same pair (4, 2) and compare equal, so other data has to tell
 * them apart.
 */
using System.IO;

namespace Infragistics.Documents.Core.MsoCrypto
{
  struct CryptoVersion
  {
    public static readonly CryptoVersion Agile = new CryptoVersion(4, 4);
    const ushort AgileEncryptionMajor = 4;
    const ushort AgileEncryptionMinor = 4;
    public static readonly CryptoVersion Extensible = new CryptoVersion(4, 3);
    const ushort ExtensibleEncryptionMajorA = 3;
    const ushort ExtensibleEncryptionMajorB = 4;
    const ushort ExtensibleEncryptionMinor = 3;

    public readonly ushort VMajor;
    public readonly ushort VMinor;

    public static readonly CryptoVersion RC4 = new CryptoVersion(1, 1);
    const ushort RC4EncryptionMajor = 1;
    const ushort RC4EncryptionMinor = 1;

    public static readonly CryptoVersion RC4CryptoAPI = new CryptoVersion(4, 2);
    const ushort RC4CryptoAPIEncryptionMajorA = 2;
    const ushort RC4CryptoAPIEncryptionMajorB = 3;
    const ushort RC4CryptoAPIEncryptionMajorC = 4;
    const ushort RC4CryptoAPIEncryptionMinor = 2;

    public static readonly CryptoVersion Standard = new CryptoVersion(4, 2);
    const ushort StandardEncryptionMajorA = 3;
    const ushort StandardEncryptionMajorB = 4;
    const ushort StandardEncryptionMinor = 2;

    /// <summary>
    /// (1, 0) matches none of the Is* properties.
    /// </summary>
    public static readonly CryptoVersion Version1_0 = new CryptoVersion(1, 0);

    public CryptoVersion(ushort vMajor, ushort vMinor)
    {
      VMajor = vMajor;
      VMinor = vMinor;
    }

    /// <summary>
    /// Unboxes through a nullable, so any object that is not a CryptoVersion, including null,
    /// yields false.
    /// </summary>
    public override bool Equals(object obj)
    {
      var cv = obj as CryptoVersion?;
      return cv.HasValue && this == cv.Value;
    }

    /// <summary>
    /// Packs the major into the high 16 bits: (4, 2) hashes to 0x40002.
    /// </summary>
    public override int GetHashCode() { return (VMajor << 16) | VMinor; }

    public static bool operator ==(CryptoVersion a, CryptoVersion b)
    {
      return (a.VMajor == b.VMajor) && (a.VMinor == b.VMinor);
    }
    public static bool operator !=(CryptoVersion a, CryptoVersion b)
    {
      return (a.VMajor != b.VMajor) || (a.VMinor != b.VMinor);
    }

    /// <summary>
    /// The major is read first, then the minor; both Write overloads keep that order.
    /// </summary>
    public static CryptoVersion Read(BinaryReader reader)
    {
      return new CryptoVersion(reader.ReadUInt16(), reader.ReadUInt16());
    }
    public void Write(Stream stream)
    {
      stream.WriteUInt16(VMajor);
      stream.WriteUInt16(VMinor);
    }
    public void Write(BinaryWriter writer)
    {
      writer.Write(VMajor);
      writer.Write(VMinor);
    }

    public bool IsAgile => VMajor == AgileEncryptionMajor && VMinor == AgileEncryptionMinor;
    /// <summary>
    /// Majors 3 and 4 both count here, so (3, 3) is extensible even though Extensible itself is (4,
    /// 3).
    /// </summary>
    public bool IsExtensible =>
      (VMajor == ExtensibleEncryptionMajorA || VMajor == ExtensibleEncryptionMajorB)
      && VMinor == ExtensibleEncryptionMinor;
    public bool IsRC4 => VMajor == RC4EncryptionMajor && VMinor == RC4EncryptionMinor;
    public bool IsRC4CryptoAPI =>
      (VMajor == RC4CryptoAPIEncryptionMajorA
      || VMajor == RC4CryptoAPIEncryptionMajorB
      || VMajor == RC4CryptoAPIEncryptionMajorC)
      && VMinor == RC4CryptoAPIEncryptionMinor;
    public bool IsStandard =>
      (VMajor == StandardEncryptionMajorA || VMajor == StandardEncryptionMajorB) && VMinor == StandardEncryptionMinor;
  }
}
