/*
 * Builds and checks the AES password-encryption header of a document: the parameters, a random
 * salt, and an encrypted verifier with its encrypted SHA-1 hash. Create makes a new session for a
 * password and fills in the verifier. LoadFromStream rebuilds a session from stored bytes, and
 * UnlockWithPassword tests a password against it. Both paths derive the key with GetDerivedKey
 * from the salt and password; InitializeEncryptionAlgorithm then sets up the cipher in ECB mode
 * without padding. CreateEncryptor and CreateDecryptor only work after that step.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Infragistics.Documents.Core.MsoCrypto
{
	internal class StandardEncryptionSession
	{
		#region Constants

		/// <summary>
		/// Number of hash rounds in key derivation; it is fixed here, not read from the header.
		/// </summary>
		private const int StandardEncryptionSpinCount = 50000;

		#endregion

		#region Fields

		/// <summary>
		/// Null until InitializeEncryptionAlgorithm runs.
		/// </summary>
		private SymmetricAlgorithm _encryptionAlgorithm;
		private readonly EncryptionHeader _encryptionHeader;
		private EncryptionVerifier _encryptionVerifier;

		#endregion

		#region Constructors

		private StandardEncryptionSession(EncryptionHeader encryptionHeader,
			EncryptionVerifier encryptionVerifier)
		{
			_encryptionHeader = encryptionHeader;
			_encryptionVerifier = encryptionVerifier;
		}

		#endregion

		#region Methods: Public

		public static StandardEncryptionSession Create(byte[] passwordUnicode)
		{
			var encryptionHeader = new EncryptionHeader
			{
				Flags = new EncryptionHeaderFlags { fCryptoAPI = true, fAES = true },
				SizeExtra = 0,
				AlgId = EncryptionHeaderAlgorithmID.AES_128,
				AlgIdHash = EncryptionHeaderHashAlgorithmId.SHA1,
				KeySize = 128,
				ProviderType = EncryptionHeaderProviderType.AES,
				CSPName = "Microsoft Enhanced RSA and AES Cryptographic Provider",
			};

			var salt = new byte[16];

			var rand = new RNGCryptoServiceProvider();
			rand.GetBytes(salt);

			var sha = CryptoUtilities.CreateSHA1();

			// The session and its verifier must exist before the key is derived, because
			// GetDerivedKey reads the salt from the verifier. The SHA-1 hash size in bytes, 20, is
			// recorded as the verifier hash size.
			var encryptionSession = new StandardEncryptionSession(encryptionHeader, new EncryptionVerifier(salt, (uint)sha.HashSize / 8));

			var verifier = new byte[16];
			rand.GetBytes(verifier);

			var verifierHash = sha.ComputeHash(verifier);

			// The encrypted verifier hash is a block of 32 bytes. Because we generate the hash of the verifier with a 20-byte hashing mechanism,
			// we need to pad the 20-byte hash with an additional 12 bytes.
			var verifierHashExtended = new byte[32];
			Buffer.BlockCopy(verifierHash, 0, verifierHashExtended, 0, verifierHash.Length);

			var keyDerived = encryptionSession.GetDerivedKey(passwordUnicode, 0);

			encryptionSession.InitializeEncryptionAlgorithm(keyDerived);
			// One encryptor serves both buffers. In ECB mode each 16-byte block is encrypted on
			// its own, and both lengths (16 and 32) are whole blocks, as PaddingMode.None
			// requires.
			var encryption = encryptionSession.CreateEncryptor();

			CryptoUtilities.TransformInPlace(encryption, verifier, 0, verifier.Length);
			CryptoUtilities.TransformInPlace(encryption, verifierHashExtended, 0, verifierHashExtended.Length);

			encryptionSession._encryptionVerifier.EncryptedVerifier = verifier;
			encryptionSession._encryptionVerifier.EncryptedVerifierHash = verifierHashExtended;

			return encryptionSession;
		}

		public static StandardEncryptionSession LoadFromStream(BinaryReader reader)
		{
			// Version and flags are read but not checked.
			reader.ReadUInt32();
			reader.ReadUInt32();

			var encryptionHeader = EncryptionHeader.Read(reader);
			// 32 is the length of the encrypted verifier hash, the padded size that Create writes.
			var encryptionVerifier = EncryptionVerifier.Read(reader, 32);

			return new StandardEncryptionSession(encryptionHeader, encryptionVerifier);
		}

		public void WriteToStream(BinaryWriter writer)
		{
			writer.Write(_encryptionHeader.Flags.ValuesRaw);
			// Writes the raw flag value and the constant 140 ahead of the header and verifier.
			writer.Write(140u);
			this._encryptionHeader.Write(writer);
			this._encryptionVerifier.Write(writer);
		}

		public bool UnlockWithPassword(byte[] passwordUnicode, Action throwEncryptionAlgorithmNotSupportedException)
		{
			var keyDerived = this.GetDerivedKey(passwordUnicode, 0, throwEncryptionAlgorithmNotSupportedException);

			this.InitializeEncryptionAlgorithm(keyDerived, throwEncryptionAlgorithmNotSupportedException);

			var decryption = this.CreateDecryptor();

			var verifier = new byte[16];
			// With ECB and no padding each block decrypts independently, so the two TransformBlock
			// calls fill both buffers.
			decryption.TransformBlock(this._encryptionVerifier.EncryptedVerifier, 0, this._encryptionVerifier.EncryptedVerifier.Length, verifier, 0);

			var verifierHashExtended = new byte[32];
			decryption.TransformBlock(this._encryptionVerifier.EncryptedVerifierHash, 0, this._encryptionVerifier.EncryptedVerifierHash.Length, verifierHashExtended, 0);

			var verifierHash = CryptoUtilities.CreateSHA1().ComputeHash(verifier);

			// The encrypted verifier hash is a block of 32 bytes. Because we generate the hash of the verifier with a 20-byte hashing mechanism,
			// we need to pad the 20-byte hash with an additional 12 bytes.
			return verifierHash.SequenceEqual(verifierHashExtended.Take(verifierHash.Length));
		}

		public ICryptoTransform CreateDecryptor()
		{
			return _encryptionAlgorithm.CreateDecryptor();
		}

		public ICryptoTransform CreateEncryptor()
		{
			return _encryptionAlgorithm.CreateEncryptor();
		}

		#endregion

		#region Methods: Private

		private void InitializeEncryptionAlgorithm(byte[] keyDerived, Action throwEncryptionAlgorithmNotSupportedException = null)
		{
			// The header chooses the cipher type, so a loaded header decides which algorithm is
			// used. The callback is passed on for algorithms that are not supported.
			_encryptionAlgorithm = _encryptionHeader.CreateEncryptionAlgorithm(throwEncryptionAlgorithmNotSupportedException);
			_encryptionAlgorithm.Key = keyDerived;
			_encryptionAlgorithm.Mode = CipherMode.ECB;
			_encryptionAlgorithm.Padding = PaddingMode.None;
		}

		/// <summary>
		/// Derives the key in stages. It hashes salt + password, runs 50000 rounds of H(counter +
		/// previous hash), then computes H(hash + block number). That result is XORed into 64 bytes
		/// of 0x36 and, separately, 64 bytes of 0x5c, and both buffers are hashed. The key is the
		/// leading KeySize/8 bytes of the first hash followed by the second. With SHA-1 and a
		/// 128-bit key, the key is the first 16 of x1's 20 bytes and x2 is not used; a 256-bit key
		/// would take all 20 bytes of x1 and 12 of x2.
		/// </summary>
		private byte[] GetDerivedKey(byte[] passwordUnicode, int block, Action throwEncryptionAlgorithmNotSupportedException = null)
		{
			block = 0;
			var hashAlgorithm = _encryptionHeader.CreateHashAlgorithm(throwEncryptionAlgorithmNotSupportedException);

			hashAlgorithm.TransformBlock(_encryptionVerifier.Salt, 0, _encryptionVerifier.Salt.Length, null, 0);
			hashAlgorithm.TransformFinalBlock(passwordUnicode, 0, passwordUnicode.Length);

			var hash = hashAlgorithm.Hash;

			// feed it through some iterations
			for (int iteration = 0; iteration < StandardEncryptionSpinCount; iteration++)
			{
				hashAlgorithm.Initialize();
				// The counter comes before the hash here, the reverse of the block-number step
				// below.
				hashAlgorithm.TransformBlock(BitConverter.GetBytes(iteration), 0, sizeof(uint), null, 0);
				hashAlgorithm.TransformFinalBlock(hash, 0, hash.Length);

				hash = hashAlgorithm.Hash;
			}

			hashAlgorithm.Initialize();
			hashAlgorithm.TransformBlock(hash, 0, hash.Length, null, 0);
			hashAlgorithm.TransformFinalBlock(BitConverter.GetBytes(block), 0, sizeof(uint));

			hash = hashAlgorithm.Hash;

			var keyMaterialBytes = _encryptionHeader.KeySize / 8;

			var hashSize = hashAlgorithm.HashSize / 8;

			var buf1 = new byte[64];
			CryptoUtilities.SetAll(buf1, (byte)0x36);

			// Only the first hashSize bytes take the hash; the remaining bytes of the 64 keep the
			// fill value.
			for (int i = 0; i < hashSize; i++)
			{
				buf1[i] ^= hash[i];
			}

			hashAlgorithm.Initialize();
			var x1 = hashAlgorithm.ComputeHash(buf1);

			CryptoUtilities.SetAll(buf1, (byte)0x5c);

			for (int i = 0; i < hashSize; i++)
			{
				buf1[i] ^= hash[i];
			}

			hashAlgorithm.Initialize();
			var x2 = hashAlgorithm.ComputeHash(buf1);

			// Build the final key buffer
			var buf2 = new byte[keyMaterialBytes];

			int index = 0;

			for (int j = 0; index < keyMaterialBytes && j < x1.Length; ++index, ++j)
			{
				buf2[index] = x1[j];
			}

			for (int j = 0; index < keyMaterialBytes && j < x2.Length; ++index, ++j)
			{
				buf2[index] = x2[j];
			}

			return buf2;
		}

		#endregion
	}
}
