using System;
using System.IO;
using System.Security.Cryptography;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Encrypts PDF strings and streams with an object key: RC4 for CipherType.RC4 (and Default),
	/// AES-128 in CBC mode for CipherType.AES, with a random 16-byte IV written before the data and
	/// PKCS#7 padding, as the AESV2 crypt filter expects. A stream argument is read from its current
	/// position to its end; the result is positioned after its last byte, so more can be appended.
	/// </summary>
	internal static class Cipher
	{
		public static MemoryStream Encrypt(MemoryStream data, byte[] key, CipherType cipher)
		{
			if (data == null)
				throw new ArgumentNullException("data");

			byte[] bytes = new byte[data.Length - data.Position];
			data.Read(bytes, 0, bytes.Length);
			return Encrypt(bytes, key, cipher);
		}

		public static MemoryStream Encrypt(byte[] data, byte[] key, CipherType cipher)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			if (key == null)
				throw new ArgumentNullException("key");

			if (cipher == CipherType.AES)
			{
				return EncryptAes(data, key);
			}
			MemoryStream result = new MemoryStream();
			byte[] encrypted = EncryptRC4(data, key);
			result.Write(encrypted, 0, encrypted.Length);
			return result;
		}

		private static byte[] EncryptRC4(byte[] data, byte[] key)
		{
			byte[] s = new byte[256];
			for (int i = 0; i < 256; i++)
				s[i] = (byte)i;

			for (int i = 0, j = 0; i < 256; i++)
			{
				j = (j + s[i] + key[i % key.Length]) & 0xFF;
				byte t = s[i]; s[i] = s[j]; s[j] = t;
			}

			byte[] result = new byte[data.Length];
			for (int n = 0, i = 0, j = 0; n < data.Length; n++)
			{
				i = (i + 1) & 0xFF;
				j = (j + s[i]) & 0xFF;
				byte t = s[i]; s[i] = s[j]; s[j] = t;
				result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 0xFF]);
			}
			return result;
		}

		private static MemoryStream EncryptAes(byte[] data, byte[] key)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				aes.GenerateIV();
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;

				MemoryStream result = new MemoryStream();
				result.Write(aes.IV, 0, aes.IV.Length);
				byte[] encrypted = aes.EncryptCbc(data, aes.IV, PaddingMode.PKCS7);
				result.Write(encrypted, 0, encrypted.Length);
				return result;
			}
		}
	}
}
