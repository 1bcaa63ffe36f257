using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Infragistics.Documents.Core.MsoCrypto
{
	/// <summary>
	/// How a package is encrypted inside its OLE container.
	/// </summary>
	internal enum OleDataSpacesEncryptionMode
	{
		Standard,
		Agile,
	}

	/// <summary>
	/// Attribute names of the agile EncryptionInfo XML descriptor.
	/// </summary>
	internal enum XmlNameToken
	{
		saltSize,
		blockSize,
		keyBits,
		hashSize,
		cipherAlgorithm,
		cipherChaining,
		hashAlgorithm,
		saltValue,
		spinCount,
		encryptedVerifierHashInput,
		encryptedVerifierHashValue,
		encryptedKeyValue,
		encryptedHmacKey,
		encryptedHmacValue,
		uri,
	}

	/// <summary>
	/// Gives the cipher transform for a block key; see the GetEncryptor and GetDecryptor
	/// extensions in <see cref="CryptoUtilities"/>.
	/// </summary>
	internal interface ICipherProvider
	{
		ICryptoTransform GetCryptoTransform(byte[] blockKey, bool isEncryption);
	}

	/// <summary>
	/// Cipher of the agile descriptor: cipherAlgorithm, cipherChaining, keyBits and blockSize.
	/// </summary>
	internal class CipherConfig
	{
		public int BlockBits { get; set; }

		public int KeyBits { get; set; }

		public string Mode { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Only AES is supported, in CBC or CFB chaining, with no padding.
		/// </summary>
		internal SymmetricAlgorithm Create(byte[] key, byte[] iv)
		{
			if (this.Name != "AES")
				throw new EncryptionAlgorithmNotSupportedException();

			Aes aes = CryptoUtilities.CreateAes();
			aes.KeySize = this.KeyBits;
			aes.BlockSize = this.BlockBits;
			aes.Padding = PaddingMode.None;
			switch (this.Mode)
			{
				case "ChainingModeCBC": aes.Mode = CipherMode.CBC; break;
				case "ChainingModeCFB": aes.Mode = CipherMode.CFB; aes.FeedbackSize = 8; break;
				default: throw new EncryptionAlgorithmNotSupportedException();
			}

			aes.Key = key;
			aes.IV = iv.CloneToFit(this.BlockBits / 8);
			return aes;
		}
	}

	/// <summary>
	/// Hash of the agile descriptor: hashAlgorithm and hashSize.
	/// </summary>
	internal class HashConfig
	{
		public int HashBits { get; set; }

		public string Name { get; set; }

		internal HashAlgorithm Create()
		{
			HashAlgorithm hash = this.Name == "SHA1" ? CryptoUtilities.CreateSHA1() : CryptoUtilities.CreateHashAlgorithm(this.Name);
			if (hash == null)
				throw new EncryptionAlgorithmNotSupportedException();

			return hash;
		}

		internal HMAC CreateHmac(byte[] key)
		{
			switch (this.Name)
			{
				case "SHA1": return new HMACSHA1(key);
				case "SHA256": return new HMACSHA256(key);
				case "SHA384": return new HMACSHA384(key);
				case "SHA512": return new HMACSHA512(key);
			}

			throw new EncryptionAlgorithmNotSupportedException();
		}
	}

	/// <summary>
	/// The password key encryptor: its own cipher, hash, salt size and spin count.
	/// </summary>
	internal class PasswordKeyEncryptorConfig
	{
		public CipherConfig CipherConfig { get; set; }

		public HashConfig HashConfig { get; set; }

		public int SaltSize { get; set; }

		public int SpinCount { get; set; }
	}

	/// <summary>
	/// Settings of a new agile encryption: the cipher and hash of the package data (keyData) and
	/// of the password key encryptor.
	/// </summary>
	internal class AgileEncryptionConfig
	{
		public CipherConfig CipherConfig { get; set; }

		public HashConfig HashConfig { get; set; }

		public PasswordKeyEncryptorConfig PasswordKeyEncryptorConfig { get; set; }

		public int SaltSize { get; set; }
	}

	/// <summary>
	/// Agile encryption (MS-OFFCRYPTO 2.3.4.10 to 2.3.4.14): the EncryptionInfo XML descriptor,
	/// the password key encryptor, the 4096-byte segments of EncryptedPackage and the HMAC
	/// integrity check.
	/// </summary>
	internal class AgileEncryptionSession : ICipherProvider
	{
		#region Constants

		private const string EncryptionNamespace = "http://schemas.microsoft.com/office/2006/encryption";
		private const string PasswordNamespace = "http://schemas.microsoft.com/office/2006/keyEncryptor/password";
		private const string CertificateNamespace = "http://schemas.microsoft.com/office/2006/keyEncryptor/certificate";
		private const int SegmentLength = 4096;

		private static readonly byte[] VerifierHashInputBlockKey = { 0xfe, 0xa7, 0xd2, 0x76, 0x3b, 0x4b, 0x9e, 0x79 };
		private static readonly byte[] VerifierHashValueBlockKey = { 0xd7, 0xaa, 0x0f, 0x6d, 0x30, 0x61, 0x34, 0x4e };
		private static readonly byte[] EncryptedKeyValueBlockKey = { 0x14, 0x6e, 0x0b, 0xe7, 0xab, 0xac, 0xd0, 0xd6 };
		private static readonly byte[] IntegrityKeyBlockKey = { 0x5f, 0xb2, 0xad, 0x01, 0x0c, 0xb9, 0xe1, 0xf6 };
		private static readonly byte[] IntegrityValueBlockKey = { 0xa0, 0x67, 0x7f, 0x02, 0xb2, 0x2c, 0x84, 0x33 };

		#endregion Constants

		#region Fields

		private readonly AgileEncryptionConfig _config;
		private byte[] _keyDataSalt;
		private byte[] _passwordSalt;
		private byte[] _encryptedVerifierHashInput;
		private byte[] _encryptedVerifierHashValue;
		private byte[] _encryptedKeyValue;
		private byte[] _encryptedHmacKey;
		private byte[] _encryptedHmacValue;

		// The intermediate key that encrypts the package data; known once a password is set or
		// unlocks the session.
		private byte[] _secretKey;

		#endregion Fields

		#region Constructors

		public AgileEncryptionSession(AgileEncryptionConfig config)
		{
			_config = config;
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Makes a new random package key and salts, and encrypts the key with the password.
		/// </summary>
		public void SetPassword(byte[] passwordUnicode)
		{
			PasswordKeyEncryptorConfig keyEncryptor = _config.PasswordKeyEncryptorConfig;
			_keyDataSalt = RandomBytes(_config.SaltSize);
			_passwordSalt = RandomBytes(keyEncryptor.SaltSize);
			_secretKey = RandomBytes(_config.CipherConfig.KeyBits / 8);

			byte[] verifierHashInput = RandomBytes(keyEncryptor.SaltSize);
			byte[] verifierHashValue = keyEncryptor.HashConfig.Create().ComputeHash(verifierHashInput);

			_encryptedVerifierHashInput = this.PasswordTransform(passwordUnicode, VerifierHashInputBlockKey, verifierHashInput, true);
			_encryptedVerifierHashValue = this.PasswordTransform(passwordUnicode, VerifierHashValueBlockKey, verifierHashValue, true);
			_encryptedKeyValue = this.PasswordTransform(passwordUnicode, EncryptedKeyValueBlockKey, _secretKey, true);
		}

		/// <summary>
		/// Decrypts the verifier with the password's keys and compares its hash; on success the
		/// package key is decrypted and kept.
		/// </summary>
		public bool UnlockWithPassword(byte[] passwordUnicode)
		{
			HashConfig hashConfig = _config.PasswordKeyEncryptorConfig.HashConfig;
			int hashSize = hashConfig.HashBits / 8;

			byte[] verifierHashInput = this.PasswordTransform(passwordUnicode, VerifierHashInputBlockKey, _encryptedVerifierHashInput, false);
			byte[] verifierHashValue = this.PasswordTransform(passwordUnicode, VerifierHashValueBlockKey, _encryptedVerifierHashValue, false);

			byte[] expectedHash = hashConfig.Create().ComputeHash(verifierHashInput, 0, _config.PasswordKeyEncryptorConfig.SaltSize);
			if (verifierHashValue.Length < hashSize || expectedHash.EqualBytes(verifierHashValue.CloneToFit(hashSize)) == false)
				return false;

			byte[] key = this.PasswordTransform(passwordUnicode, EncryptedKeyValueBlockKey, _encryptedKeyValue, false);
			_secretKey = key.CloneToFit(_config.CipherConfig.KeyBits / 8);
			return true;
		}

		/// <summary>
		/// Over an empty stream, gives a stream whose content is encrypted into it when the stream
		/// is disposed. Over EncryptedPackage, gives the decrypted package.
		/// </summary>
		public Stream GetEncryptedStream(Stream stream)
		{
			if (stream.Length == 0)
				return new EncryptingStream(this, stream);

			return new MemoryStream(this.DecryptPackage(stream), false);
		}

		/// <summary>
		/// Computes the HMAC of the whole EncryptedPackage stream and keeps it, with its key,
		/// encrypted for the descriptor.
		/// </summary>
		public void AddIntegrityCheck(Stream encryptedPackage)
		{
			HashConfig hashConfig = _config.HashConfig;
			byte[] hmacKey = RandomBytes(hashConfig.HashBits / 8);
			byte[] hmacValue = ComputeHmac(hashConfig, hmacKey, encryptedPackage);

			_encryptedHmacKey = this.Transform(IntegrityKeyBlockKey, hmacKey, true);
			_encryptedHmacValue = this.Transform(IntegrityValueBlockKey, hmacValue, true);
		}

		/// <summary>
		/// Checks the HMAC of the EncryptedPackage stream against the descriptor. A descriptor
		/// without dataIntegrity passes.
		/// </summary>
		public bool DoIntegrityCheck(Stream encryptedPackage)
		{
			if (_encryptedHmacKey == null || _encryptedHmacValue == null)
				return true;

			HashConfig hashConfig = _config.HashConfig;
			int hashSize = hashConfig.HashBits / 8;
			byte[] hmacKey = this.Transform(IntegrityKeyBlockKey, _encryptedHmacKey, false).CloneToFit(hashSize);
			byte[] expected = this.Transform(IntegrityValueBlockKey, _encryptedHmacValue, false).CloneToFit(hashSize);

			long position = encryptedPackage.Position;
			byte[] actual = ComputeHmac(hashConfig, hmacKey, encryptedPackage);
			encryptedPackage.Position = position;
			return actual.EqualBytes(expected);
		}

		/// <summary>
		/// Writes the reserved value 0x40 and the XML descriptor; the version comes before it.
		/// </summary>
		public void WriteToStream(Stream stream)
		{
			stream.WriteUInt32(0x40);

			var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = false };
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				writer.WriteStartDocument(true);
				writer.WriteStartElement("encryption", EncryptionNamespace);
				writer.WriteAttributeString("xmlns", "p", null, PasswordNamespace);
				writer.WriteAttributeString("xmlns", "c", null, CertificateNamespace);

				writer.WriteStartElement("keyData", EncryptionNamespace);
				WriteCipherAttributes(writer, _config.SaltSize, _config.CipherConfig, _config.HashConfig, _keyDataSalt);
				writer.WriteEndElement();

				writer.WriteStartElement("dataIntegrity", EncryptionNamespace);
				writer.WriteAttributeString(XmlNameToken.encryptedHmacKey.ToString(), CryptoUtilities.ToBase64String(_encryptedHmacKey));
				writer.WriteAttributeString(XmlNameToken.encryptedHmacValue.ToString(), CryptoUtilities.ToBase64String(_encryptedHmacValue));
				writer.WriteEndElement();

				PasswordKeyEncryptorConfig keyEncryptor = _config.PasswordKeyEncryptorConfig;
				writer.WriteStartElement("keyEncryptors", EncryptionNamespace);
				writer.WriteStartElement("keyEncryptor", EncryptionNamespace);
				writer.WriteAttributeString(XmlNameToken.uri.ToString(), PasswordNamespace);
				writer.WriteStartElement("p", "encryptedKey", PasswordNamespace);
				writer.WriteAttributeString(XmlNameToken.spinCount.ToString(), keyEncryptor.SpinCount.ToString());
				WriteCipherAttributes(writer, keyEncryptor.SaltSize, keyEncryptor.CipherConfig, keyEncryptor.HashConfig, _passwordSalt);
				writer.WriteAttributeString(XmlNameToken.encryptedVerifierHashInput.ToString(), CryptoUtilities.ToBase64String(_encryptedVerifierHashInput));
				writer.WriteAttributeString(XmlNameToken.encryptedVerifierHashValue.ToString(), CryptoUtilities.ToBase64String(_encryptedVerifierHashValue));
				writer.WriteAttributeString(XmlNameToken.encryptedKeyValue.ToString(), CryptoUtilities.ToBase64String(_encryptedKeyValue));
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();

				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
		}

		/// <summary>
		/// Reads the reserved value and the XML descriptor that follow the version. Only the
		/// password key encryptor is supported.
		/// </summary>
		public static AgileEncryptionSession LoadFromStream(Stream stream)
		{
			if (stream.ReadInt32() != 0x40)
				throw new InvalidOperationException();

			var config = new AgileEncryptionConfig { PasswordKeyEncryptorConfig = new PasswordKeyEncryptorConfig() };
			var session = new AgileEncryptionSession(config);

			var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, CloseInput = false };
			using (XmlReader reader = XmlReader.Create(stream, settings))
			{
				reader.MoveToContent();
				reader.CheckNode(EncryptionNamespace, "encryption");

				reader.MoveToStartElement(EncryptionNamespace, "keyData");
				int saltSize;
				CipherConfig cipher;
				HashConfig hash;
				session._keyDataSalt = ReadCipherAttributes(reader, 8, null, out saltSize, out cipher, out hash);
				config.SaltSize = saltSize;
				config.CipherConfig = cipher;
				config.HashConfig = hash;
				reader.MoveToEndElement();

				reader.MoveToStartElement();
				if (reader.LocalName == "dataIntegrity")
				{
					reader.CheckNode(EncryptionNamespace, "dataIntegrity");
					reader.ParseAttributes(2, (name, value) =>
					{
						switch (name)
						{
							case XmlNameToken.encryptedHmacKey: session._encryptedHmacKey = Convert.FromBase64String(value); return true;
							case XmlNameToken.encryptedHmacValue: session._encryptedHmacValue = Convert.FromBase64String(value); return true;
						}

						return false;
					});
					reader.MoveToEndElement();
					reader.MoveToStartElement();
				}

				reader.CheckNode(EncryptionNamespace, "keyEncryptors");
				reader.MoveToStartElement(EncryptionNamespace, "keyEncryptor");
				string uri = null;
				reader.ParseAttributes(1, (name, value) => { uri = value; return name == XmlNameToken.uri; });
				if (uri != PasswordNamespace)
					throw new EncryptionAlgorithmNotSupportedException();

				reader.MoveToStartElement(PasswordNamespace, "encryptedKey");
				PasswordKeyEncryptorConfig keyEncryptor = config.PasswordKeyEncryptorConfig;
				session._passwordSalt = ReadCipherAttributes(reader, 12, (name, value) =>
				{
					switch (name)
					{
						case XmlNameToken.spinCount: keyEncryptor.SpinCount = int.Parse(value); return true;
						case XmlNameToken.encryptedVerifierHashInput: session._encryptedVerifierHashInput = Convert.FromBase64String(value); return true;
						case XmlNameToken.encryptedVerifierHashValue: session._encryptedVerifierHashValue = Convert.FromBase64String(value); return true;
						case XmlNameToken.encryptedKeyValue: session._encryptedKeyValue = Convert.FromBase64String(value); return true;
					}

					return false;
				}, out saltSize, out cipher, out hash);
				keyEncryptor.SaltSize = saltSize;
				keyEncryptor.CipherConfig = cipher;
				keyEncryptor.HashConfig = hash;
			}

			return session;
		}

		#endregion Public Methods

		#region ICipherProvider

		/// <summary>
		/// The package key with the IV hashed from the keyData salt and the block key.
		/// </summary>
		public ICryptoTransform GetCryptoTransform(byte[] blockKey, bool isEncryption)
		{
			HashAlgorithm hash = _config.HashConfig.Create();
			byte[] iv = hash.ComputeHash(Concat(_keyDataSalt, blockKey));
			SymmetricAlgorithm cipher = _config.CipherConfig.Create(_secretKey, iv);
			return isEncryption ? cipher.CreateEncryptor() : cipher.CreateDecryptor();
		}

		#endregion ICipherProvider

		#region Private Methods

		private byte[] Transform(byte[] blockKey, byte[] data, bool isEncryption)
		{
			int blockSize = _config.CipherConfig.BlockBits / 8;
			byte[] buffer = data.CloneToFit(CryptoUtilities.RoundUp(data.Length, blockSize), 0);
			ICryptoTransform transform = isEncryption ? this.GetEncryptor(blockKey) : this.GetDecryptor(blockKey);
			transform.TransformInPlace(buffer, 0, buffer.Length);
			return buffer;
		}

		/// <summary>
		/// Encrypts or decrypts data with the key derived from the password and the block key; the
		/// IV is the password salt.
		/// </summary>
		private byte[] PasswordTransform(byte[] passwordUnicode, byte[] blockKey, byte[] data, bool isEncryption)
		{
			PasswordKeyEncryptorConfig keyEncryptor = _config.PasswordKeyEncryptorConfig;
			HashAlgorithm hash = keyEncryptor.HashConfig.Create();

			// H0 = H(salt + password), then spinCount rounds of H(iterator + previous hash).
			byte[] h = hash.ComputeHash(Concat(_passwordSalt, passwordUnicode));
			byte[] round = new byte[4 + h.Length];
			for (int i = 0; i < keyEncryptor.SpinCount; i++)
			{
				Buffer.BlockCopy(BitConverter.GetBytes(i), 0, round, 0, 4);
				Buffer.BlockCopy(h, 0, round, 4, h.Length);
				h = hash.ComputeHash(round);
			}

			byte[] key = hash.ComputeHash(Concat(h, blockKey)).CloneToFit(keyEncryptor.CipherConfig.KeyBits / 8);

			int blockSize = keyEncryptor.CipherConfig.BlockBits / 8;
			byte[] buffer = data.CloneToFit(CryptoUtilities.RoundUp(data.Length, blockSize), 0);
			SymmetricAlgorithm cipher = keyEncryptor.CipherConfig.Create(key, _passwordSalt);
			(isEncryption ? cipher.CreateEncryptor() : cipher.CreateDecryptor()).TransformInPlace(buffer, 0, buffer.Length);
			return buffer;
		}

		/// <summary>
		/// The EncryptedPackage layout: the package length as 8 bytes, then each 4096-byte segment
		/// encrypted with the IV of its index; the last one is zero padded to whole blocks.
		/// </summary>
		private void EncryptPackage(byte[] package, Stream target)
		{
			target.WriteInt64(package.Length);
			int blockSize = _config.CipherConfig.BlockBits / 8;
			for (int offset = 0, segment = 0; offset < package.Length; offset += SegmentLength, segment++)
			{
				int count = Math.Min(SegmentLength, package.Length - offset);
				byte[] buffer = new byte[CryptoUtilities.RoundUp(count, blockSize)];
				Buffer.BlockCopy(package, offset, buffer, 0, count);
				this.GetEncryptor(BitConverter.GetBytes(segment)).TransformInPlace(buffer, 0, buffer.Length);
				target.Write(buffer, 0, buffer.Length);
			}
		}

		private byte[] DecryptPackage(Stream source)
		{
			long length = source.ReadInt64();
			byte[] data = CryptoUtilities.ReadBytes(source, (int)(source.Length - source.Position));
			if (length < 0 || length > data.Length)
				throw new InvalidDataException();

			int blockSize = _config.CipherConfig.BlockBits / 8;
			for (int offset = 0, segment = 0; offset < data.Length; offset += SegmentLength, segment++)
			{
				int count = Math.Min(SegmentLength, data.Length - offset);
				count -= count % blockSize;
				this.GetDecryptor(BitConverter.GetBytes(segment)).TransformInPlace(data, offset, count);
			}

			byte[] package = new byte[length];
			Buffer.BlockCopy(data, 0, package, 0, package.Length);
			return package;
		}

		private static byte[] ComputeHmac(HashConfig hashConfig, byte[] key, Stream stream)
		{
			stream.Position = 0;
			using (HMAC hmac = hashConfig.CreateHmac(key))
				return hmac.ComputeHash(stream);
		}

		private static void WriteCipherAttributes(XmlWriter writer, int saltSize, CipherConfig cipher, HashConfig hash, byte[] salt)
		{
			writer.WriteAttributeString(XmlNameToken.saltSize.ToString(), saltSize.ToString());
			writer.WriteAttributeString(XmlNameToken.blockSize.ToString(), (cipher.BlockBits / 8).ToString());
			writer.WriteAttributeString(XmlNameToken.keyBits.ToString(), cipher.KeyBits.ToString());
			writer.WriteAttributeString(XmlNameToken.hashSize.ToString(), (hash.HashBits / 8).ToString());
			writer.WriteAttributeString(XmlNameToken.cipherAlgorithm.ToString(), cipher.Name);
			writer.WriteAttributeString(XmlNameToken.cipherChaining.ToString(), cipher.Mode);
			writer.WriteAttributeString(XmlNameToken.hashAlgorithm.ToString(), hash.Name);
			writer.WriteAttributeString(XmlNameToken.saltValue.ToString(), CryptoUtilities.ToBase64String(salt));
		}

		/// <summary>
		/// Reads the eight cipher and hash attributes shared by keyData and encryptedKey; other
		/// attributes go to otherAttribute. Returns the salt.
		/// </summary>
		private static byte[] ReadCipherAttributes(XmlReader reader, int attributeCount, Func<XmlNameToken, string, bool> otherAttribute,
			out int saltSize, out CipherConfig cipher, out HashConfig hash)
		{
			var cipherConfig = new CipherConfig();
			var hashConfig = new HashConfig();
			int size = 0;
			byte[] salt = null;
			reader.ParseAttributes(attributeCount, (name, value) =>
			{
				switch (name)
				{
					case XmlNameToken.saltSize: size = int.Parse(value); return true;
					case XmlNameToken.blockSize: cipherConfig.BlockBits = int.Parse(value) * 8; return true;
					case XmlNameToken.keyBits: cipherConfig.KeyBits = int.Parse(value); return true;
					case XmlNameToken.hashSize: hashConfig.HashBits = int.Parse(value) * 8; return true;
					case XmlNameToken.cipherAlgorithm: cipherConfig.Name = value; return true;
					case XmlNameToken.cipherChaining: cipherConfig.Mode = value; return true;
					case XmlNameToken.hashAlgorithm: hashConfig.Name = value; return true;
					case XmlNameToken.saltValue: salt = Convert.FromBase64String(value); return true;
				}

				return otherAttribute != null && otherAttribute(name, value);
			});

			saltSize = size;
			cipher = cipherConfig;
			hash = hashConfig;
			return salt;
		}

		private static byte[] Concat(byte[] a, byte[] b)
		{
			byte[] result = new byte[a.Length + b.Length];
			Buffer.BlockCopy(a, 0, result, 0, a.Length);
			Buffer.BlockCopy(b, 0, result, a.Length, b.Length);
			return result;
		}

		private static byte[] RandomBytes(int count)
		{
			return System.Security.Cryptography.RandomNumberGenerator.GetBytes(count);
		}

		#endregion Private Methods

		#region EncryptingStream

		/// <summary>
		/// Collects the package as it is written and encrypts it into the target when disposed.
		/// </summary>
		private class EncryptingStream : MemoryStream
		{
			private readonly AgileEncryptionSession _session;
			private Stream _target;

			public EncryptingStream(AgileEncryptionSession session, Stream target)
			{
				_session = session;
				_target = target;
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing && _target != null)
				{
					Stream target = _target;
					_target = null;
					_session.EncryptPackage(this.ToArray(), target);
				}

				base.Dispose(disposing);
			}
		}

		#endregion EncryptingStream
	}
}
