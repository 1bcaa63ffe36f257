/*
 * Static helpers shared by the encryption code. They cover factories for AES, SHA-1 and named hash
 * algorithms, fixed-size integer reads and writes on raw streams, and length-prefixed strings
 * padded to four-byte boundaries. They also shape key buffers, turn one or two integer block keys
 * into cipher transforms, and move through XML strictly. The stream and XML helpers report
 * malformed input by throwing InvalidOperationException rather than returning a status, so callers
 * can parse in a straight line and any structural surprise ends the whole read.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Infragistics.Documents.Core.MsoCrypto
{
  static class CryptoUtilities
  {
    public static Aes CreateAes()
    {
      return Aes.Create();
    }
    /// <summary>
    /// The three SHA-2 names get CryptoServiceProvider implementations; any other name, such as
    /// "SHA1", falls through to HashAlgorithm.Create, whose lookup decides the result.
    /// </summary>
    public static HashAlgorithm CreateHashAlgorithm(string name)
    {
      switch (name)
      {
        case "SHA256":
          return new SHA256CryptoServiceProvider();
        case "SHA384":
          return new SHA384CryptoServiceProvider();
        case "SHA512":
          return new SHA512CryptoServiceProvider();
        default:
          return HashAlgorithm.Create(name);
      }
    }

    public static SHA1 CreateSHA1()
    {
      return SHA1.Create();
    }

    public static void SetAll<T>(this T[] arr, T value)
    {
      for (int i = 0; i < arr.Length; ++i)
        arr[i] = value;
    }

    public static string ToBase64String(byte[] data)
    {
      return System.Convert.ToBase64String(data, Base64FormattingOptions.None);
    }

    /// <summary>
    /// Reads a 32-bit byte count and then the UTF-16 bytes, then skips padding so the reader ends
    /// on a four-byte boundary: a count of 6 reads 6 bytes and skips 2. A count of 0 yields an
    /// empty string.
    /// </summary>
    public static string ReadUnicodeLpP4(BinaryReader reader)
    {
      uint length = reader.ReadUInt32();
      byte[] data = reader.ReadBytes((int)length);
      while (length % 4 != 0)
      {
        reader.ReadByte();
        ++length;
      }
      return System.Text.Encoding.Unicode.GetString(data, 0, data.Length);
    }

    /// <summary>
    /// Writes the same layout that ReadUnicodeLpP4 reads: the count, the bytes, then zero bytes
    /// until the byte total is a multiple of four.
    /// </summary>
    public static void WriteUnicodeLpP4(string value, BinaryWriter writer)
    {
      var data = System.Text.Encoding.Unicode.GetBytes(value);
      writer.Write((uint)data.Length);
      writer.Write(data);
      for (int i = data.Length; i % 4 != 0; ++i)
        writer.Write((byte)0);
    }

    /// <summary>
    /// Unlike the Unicode form, a count of 0 means null and a count of exactly 4 is taken as an
    /// empty string; in both cases no further bytes are read, matching what WriteUTF8LpP4 emits for
    /// null and empty. Other counts are read and padded as in ReadUnicodeLpP4.
    /// </summary>
    public static string ReadUTF8LpP4(BinaryReader reader)
    {
      uint length = reader.ReadUInt32();
      if (length == 0) return null;
      if (length == 4) return string.Empty;
      byte[] data = reader.ReadBytes((int)length);
      while (length % 4 != 0)
      {
        reader.ReadByte();
        ++length;
      }
      return System.Text.Encoding.UTF8.GetString(data);
    }

    /// <summary>
    /// Null and empty strings are encoded as a bare count (0 and 4) with no data or padding; other
    /// strings follow the count, bytes, padding layout.
    /// </summary>
    public static void WriteUTF8LpP4(string value, BinaryWriter writer)
    {
      if (value == null)
      {
        writer.Write((uint)0);
        return;
      }
      if (value.Length == 0)
      {
        writer.Write((uint)4);
        return;
      }
      var data = System.Text.Encoding.UTF8.GetBytes(value);
      writer.Write((uint)data.Length);
      writer.Write(data);
      for (int i = data.Length; i % 4 != 0; ++i)
        writer.Write((byte)0);
    }

    /// <summary>
    /// The Stream extensions encode and decode with BitConverter, so bytes are in the platform's
    /// byte order.
    /// </summary>
    public static void WriteUInt16(this Stream stream, ushort value)
    {
      stream.Write(BitConverter.GetBytes(value), 0, 2);
    }

    public static void WriteUInt32(this Stream stream, uint value)
    {
      stream.Write(BitConverter.GetBytes(value), 0, 4);
    }

    /// <summary>
    /// Requires one Read call to return all bytesToRead bytes and throws otherwise; the Int16,
    /// Int32 and Int64 readers below all go through it.
    /// </summary>
    public static byte[] ReadBytes(Stream stream, int bytesToRead)
    {
      byte[] buffer = new byte[bytesToRead];
      if (stream.Read(buffer, 0, buffer.Length) != bytesToRead)
        throw new InvalidOperationException("Not enough stream data");
      return buffer;
    }

    public static short ReadInt16(this Stream stream)
    {
      return BitConverter.ToInt16(ReadBytes(stream, 2), 0);
    }

    public static int ReadInt32(this Stream stream)
    {
      return BitConverter.ToInt32(ReadBytes(stream, 4), 0);
    }

    public static long ReadInt64(this Stream stream)
    {
      return BitConverter.ToInt64(ReadBytes(stream, 8), 0);
    }

    public static void WriteInt16(this Stream stream, short value)
    {
      stream.Write(BitConverter.GetBytes(value), 0, 2);
    }

    public static void WriteInt32(this Stream stream, int value)
    {
      stream.Write(BitConverter.GetBytes(value), 0, 4);
    }

    public static void WriteInt64(this Stream stream, long value)
    {
      stream.Write(BitConverter.GetBytes(value), 0, 8);
    }

    /// <summary>
    /// Rounds value up to the next multiple of round: RoundUp(13, 16) computes (13 + 15) / 16 = 1,
    /// times 16 gives 16, while 32 stays 32. A round of 0 returns 0 instead of dividing by zero.
    /// </summary>
    public static int RoundUp(int value, int round)
    {
      if (round == 0)
        return round;
      return ((value + round - 1) / round) * round;
    }

    /// <summary>
    /// Pads with 0x36 when no pad byte is given.
    /// </summary>
    public static byte[] CloneToFit(this byte[] input, int size)
    {
      return CloneToFit(input, size, 0x36);
    }

    /// <summary>
    /// Copies as many bytes as fit, truncating a longer input, then fills the remainder with pad: a
    /// 3-byte input with size 5 gives those 3 bytes followed by two pad bytes.
    /// </summary>
    public static byte[] CloneToFit(this byte[] input, int size, byte pad)
    {
      byte[] output = new byte[size];
      Buffer.BlockCopy(input, 0, output, 0, Math.Min(input.Length, output.Length));
      for (int i = input.Length; i < output.Length; ++i)
        output[i] = pad;
      return output;
    }

    /// <summary>
    /// With key2 zero the key is just the four bytes of key1; otherwise it is eight bytes, key2
    /// first and key1 second. Passing 0 as key2 therefore gives a 4-byte key, not an 8-byte one
    /// with four zero bytes.
    /// </summary>
    public static ICryptoTransform GetCryptoTransform(
      this ICipherProvider cipher, 
      int key1, 
      int key2,
      bool isEncryption)
    {
      if (key2 == 0)
        return cipher.GetCryptoTransform(BitConverter.GetBytes(key1), isEncryption);
      byte[] key = new byte[8];
      Buffer.BlockCopy(BitConverter.GetBytes(key2), 0, key, 0, 4);
      Buffer.BlockCopy(BitConverter.GetBytes(key1), 0, key, 4, 4);
      return cipher.GetCryptoTransform(key, isEncryption);
    }

    /// <summary>
    /// These Encryptor and Decryptor overloads only fix isEncryption; the byte[] forms pass the
    /// block key straight to the provider.
    /// </summary>
    public static ICryptoTransform GetEncryptor(this ICipherProvider cipher, int key1, int key2) => cipher.GetCryptoTransform(key1, key2, true);

    public static ICryptoTransform GetEncryptor(this ICipherProvider cipher, byte[] blockKey) => cipher.GetCryptoTransform(blockKey, true);

    public static ICryptoTransform GetDecryptor(this ICipherProvider cipher, int key1, int key2) => cipher.GetCryptoTransform(key1, key2, false);

    public static ICryptoTransform GetDecryptor(this ICipherProvider cipher, byte[] blockKey) => cipher.GetCryptoTransform(blockKey, false);

    /// <summary>
    /// Transforms in place by giving TransformBlock the same buffer as source and destination. A
    /// zero count skips the call, and a transform that writes fewer bytes than it was given causes
    /// a throw.
    /// </summary>
    public static void TransformInPlace(this ICryptoTransform transform, byte[] buffer, int offset, int count)
    {
      if (count == 0) return;
      int written = transform.TransformBlock(buffer, offset, count, buffer, offset);
      if (count != written)
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Returns false on a length mismatch before comparing any byte; two empty arrays compare
    /// equal.
    /// </summary>
    public static bool EqualBytes(this byte[] arr1, byte[] arr2)
    {
      if (arr1.Length != arr2.Length)
        return false;
      for (int i = 0; i < arr1.Length; ++i)
        if (arr1[i] != arr2[i])
          return false;
      return true;
    }

    /// <summary>
    /// Compares local name and namespace separately and throws on either mismatch, so the prefix
    /// used in the document does not matter.
    /// </summary>
    internal static void CheckNode(this XmlReader reader, string namespaceUri, string localName)
    {
      if (reader.LocalName != localName)
        throw new InvalidOperationException();
      if (reader.NamespaceURI != namespaceUri)
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Reads at least one node, then MoveToContent skips whitespace, comments and processing
    /// instructions; the node reached must be an element start or this throws.
    /// </summary>
    internal static void MoveToStartElement(this XmlReader reader)
    {
      MoveToNextContent(reader);
      if (reader.NodeType != XmlNodeType.Element)
        throw new InvalidOperationException();
    }
    internal static void MoveToNextContent(this XmlReader reader)
    {
      if (!reader.Read())
        throw new InvalidOperationException();
      reader.MoveToContent();
    }
    internal static void MoveToStartElement(this XmlReader reader, string namespaceUri, string localName)
    {
      MoveToStartElement(reader);
      CheckNode(reader, namespaceUri, localName);
    }
    /// <summary>
    /// An empty element such as &lt;a/&gt; is already its own end, so nothing is read; otherwise
    /// the next content node must be the closing tag, which means the element may hold no child
    /// elements or text.
    /// </summary>
    internal static void MoveToEndElement(this XmlReader reader)
    {
      if (!reader.IsEmptyElement)
      {
        MoveToNextContent(reader);
        if (reader.NodeType != XmlNodeType.EndElement)
          throw new InvalidOperationException();
      }
    }

    /// <summary>
    /// Each attribute that is not a namespace declaration must have a local name that parses as an
    /// XmlNameToken, no namespace, and a value the callback accepts. The count of such attributes
    /// must equal attributeMax exactly, so both missing and extra attributes throw. The reader is
    /// moved back to the element before returning.
    /// </summary>
    internal static void ParseAttributes(
      this XmlReader reader,
      int attributeMax,
      Func<XmlNameToken, string, bool> action)
    {
      int attributeCount = 0;
      if (reader.MoveToFirstAttribute())
      {
        do
        {
          if (reader.IsXmlnsAttribute())
            continue;
          XmlNameToken nt;
          if (!Enum.TryParse(reader.LocalName, out nt))
            throw new InvalidOperationException();
          if (reader.NamespaceURI.Length != 0)
            throw new InvalidOperationException();
          if (!action(nt, reader.Value))
            throw new InvalidOperationException();
          ++attributeCount;
        }
        while (reader.MoveToNextAttribute());
      }
      if (attributeCount != attributeMax)
        throw new InvalidOperationException();
      reader.MoveToElement();
    }

    /// <summary>
    /// Recognizes namespace declarations both with a prefix (xmlns:p) and as the default (xmlns);
    /// when the reader is not on an attribute it returns false.
    /// </summary>
    internal static bool IsXmlnsAttribute(this XmlReader reader)
    {
      if (reader.NodeType != XmlNodeType.Attribute)
        return false;
      if (reader.Prefix == "xmlns")
        return true;
      return reader.Prefix.Length == 0 && reader.LocalName == "xmlns";
    }
  }
}
