namespace Infragistics.Documents.Core.MsoCrypto
{
    using System;
    using System.Linq;
    using System.Security.Cryptography;

    /// <summary>
    /// An encryption transform using RC4 with CrytoAPI for key hashing inplace, not considering the password check.
    /// </summary>
    internal sealed class InPlaceRC4CryptoAPIEncryptionTransform : InPlaceTransform
    {
        /// <summary>
        /// The keystream restarts with a fresh key every 1024 bytes, keyed by the block number, so
        /// any byte can be reached by rekeying its block and skipping ahead.
        /// </summary>
        private const int RC4Alignment = 1024;

        private readonly uint _keyLength;
        private readonly HashAlgorithm _hashAlgorithm;
        private readonly byte[] _passwordUnicode;
        private readonly byte[] _salt;
        private readonly RC4 _rc4;
        /// <summary>
        /// -1 means no block is keyed yet, so the first TransformCore call always rekeys.
        /// </summary>
        private int _currentRC4Block = -1;
        private int _currentPositionInRC4Block = -1;

        public InPlaceRC4CryptoAPIEncryptionTransform(
            HashAlgorithm hashAlgorithm,
            byte[] passwordUnicode,
            byte[] salt,
            uint keyLength)
        {
            _hashAlgorithm = hashAlgorithm;
            _passwordUnicode = passwordUnicode;
            _salt = salt;
            _keyLength = keyLength;
            _rc4 = new RC4();
        }

        /// <summary>
        /// Transforms the data and writes it to stream.
        /// </summary>
        /// <param name="streamPosition">The position.</param>
        /// <param name="buffer">The data.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The number of bytes to use.</param>
        protected override void TransformCore(long streamPosition, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                // Example: stream position 2500 gives block 2 at offset 452.
                var rc4Block = (int)(streamPosition / RC4Alignment);
                var positionInRC4Block = (int)(streamPosition % RC4Alignment);
                VerifyPosition(rc4Block, positionInRC4Block);
                // A chunk never crosses a 1024-byte boundary, so each ConvertData call uses one
                // block's key; from offset 452 at most 572 bytes are taken.
                var newCount = Math.Min(count, RC4Alignment - positionInRC4Block);
                _rc4.ConvertData(buffer, offset, newCount);
                // Keeps the tracked offset in step with the keystream just consumed, so a
                // following contiguous write needs no rekey or skip.
                _currentPositionInRC4Block += newCount;
                streamPosition += newCount;
                offset += newCount;
                count -= newCount;
            }
        }

        /// <summary>
        /// Uses its own RC4 keyed for the given block, starting at the block's first byte, and
        /// leaves the positioned state used by TransformCore untouched.
        /// </summary>
        public void Transform(byte[] data, uint block)
        {
            var rc4 = new RC4();
            InitializeRC4(rc4, _passwordUnicode, _salt, block, _hashAlgorithm, _keyLength);
            rc4.ConvertData(data);
        }

        /// <summary>
        /// Verifies the position of RC4.
        /// </summary>
        /// <param name="rc4Block">The RC4 block.</param>
        /// <param name="positionInRC4Block">The position in rc4 block.</param>
        private void VerifyPosition(int rc4Block, int positionInRC4Block)
        {
            if (_currentRC4Block == rc4Block && _currentPositionInRC4Block == positionInRC4Block)
            {
                return;
            }

            // RC4 cannot run backwards, so another block, or an offset behind the current one,
            // needs a rekey from the block start.
            if (_currentRC4Block != rc4Block || _currentPositionInRC4Block > positionInRC4Block)
            {
                InitializeRC4(_rc4, _passwordUnicode, _salt, (uint)rc4Block, _hashAlgorithm, _keyLength);
                _currentRC4Block = rc4Block;
                _currentPositionInRC4Block = 0;
            }

            if (_currentPositionInRC4Block == positionInRC4Block)
            {
                return;
            }

            // Discards keystream bytes up to the target offset within the block.
            _rc4.AdvanceState(positionInRC4Block - _currentPositionInRC4Block);
            _currentPositionInRC4Block = positionInRC4Block;
        }

        /// <summary>
        /// Initializes the RC4.
        /// </summary>
        /// <param name="rc4">The RC4 state to initialize.</param>
        /// <param name="passwordUnicode">The password.</param>
        /// <param name="salt">The salt.</param>
        /// <param name="block">The block.</param>
        /// <param name="hashAlgorithm">The hash algorithm to use.</param>
        /// <param name="keyLength">The key length.</param>
        private static void InitializeRC4(
            RC4 rc4,
            byte[] passwordUnicode,
            byte[] salt,
            uint block,
            HashAlgorithm hashAlgorithm,
            uint keyLength)
        {
            rc4.InitializeState(HashPassword(passwordUnicode, salt, block, hashAlgorithm, keyLength));
        }

        /// <summary>
        /// Hashes the password and returns the RC4 encryption key based on the key length.
        /// </summary>
        /// <param name="passwordUnicode">The password.</param>
        /// <param name="salt">The salt.</param>
        /// <param name="block">The block number.</param>
        /// <param name="keyLength">The key length.</param>
        /// <returns>the RC4 encryption key based on the key length</returns>
        private static byte[] HashPassword(
            byte[] passwordUnicode,
            byte[] salt,
            uint block,
            HashAlgorithm hashAlgorithm,
            uint keyLength)
        {
            // The same HashAlgorithm is reused for both hashes and across calls, so its state is
            // reset before each one.
            hashAlgorithm.Initialize();
            hashAlgorithm.TransformBlock(salt, 0, salt.Length, null, 0);
            hashAlgorithm.TransformFinalBlock(passwordUnicode, 0, passwordUnicode.Length);
            // The first hash covers the salt followed by the password.
            var hashedPassword = hashAlgorithm.Hash;

            hashAlgorithm.Initialize();
            hashAlgorithm.TransformBlock(
                hashedPassword,
                0,
                hashedPassword.Length,
                null,
                0);

            // The block number is hashed as 4 bytes in BitConverter's machine byte order.
            hashAlgorithm.TransformFinalBlock(
                BitConverter.GetBytes(block),
                0,
                4);

            byte[] hashedBlock = hashAlgorithm.Hash;
            // Only 5 hash bytes are kept, and the rest of the 16-byte key stays zero.
            if (keyLength == 40)
            {
                // "40bitkeytruncation"
                var keyBytes = new byte[16];
                Buffer.BlockCopy(hashedBlock, 0, keyBytes, 0, 5);
                return keyBytes;
            }

            // Example: 128 bits give a 16-byte key; keyLength / 8 may not exceed the hash size, or
            // the copy throws.
            var key = new byte[keyLength / 8];
            Buffer.BlockCopy(hashedBlock, 0, key, 0, key.Length);
            return key;
        }

        /// <summary>
        /// Returns a transform object if the password can be verified.
        /// </summary>
        /// <param name="passwordUnicode">The password to use.</param>
        /// <param name="salt">The salt to use.</param>
        /// <param name="encryptionAlgorithm">The encryption algorithm to use.</param>
        /// <param name="keyLength">The key length.</param>
        /// <param name="encryptedVerifier">The encrypted verifier.</param>
        /// <param name="encryptedVerifierHash">The encrypted verifier hash.</param>
        /// <returns>a transform object if the password can be verified</returns>
        public static InPlaceRC4CryptoAPIEncryptionTransform VerifyPassword(
            byte[] passwordUnicode,
            byte[] salt,
            SymmetricAlgorithm encryptionAlgorithm,
            HashAlgorithm hashAlgorithm,
            uint keyLength,
            byte[] encryptedVerifier,
            byte[] encryptedVerifierHash)
        {
            // The verifier is always checked with the block 0 key.
            encryptionAlgorithm.Key = HashPassword(passwordUnicode, salt, 0, hashAlgorithm, keyLength);

            var decryptor = encryptionAlgorithm.CreateDecryptor();
            var verifierBytes = new byte[16];
            // The verifier is decrypted before its hash with the same decryptor, and this order
            // must match the order they were encrypted in.
            decryptor.TransformBlock(encryptedVerifier, 0, encryptedVerifier.Length, verifierBytes, 0);

            // There is room for 32 bytes, but only the first SHA-1 length of 20 bytes is compared.
            var decryptedVerifierHash = new byte[32];
            decryptor.TransformBlock(encryptedVerifierHash, 0, encryptedVerifierHash.Length, decryptedVerifierHash, 0);

            var computedVerifierHash = CryptoUtilities.CreateSHA1().ComputeHash(verifierBytes);
            if (!computedVerifierHash.SequenceEqual(decryptedVerifierHash.Take(computedVerifierHash.Length)))
            {
                // Null means the password does not match.
                return null;
            }

            return new InPlaceRC4CryptoAPIEncryptionTransform(hashAlgorithm, passwordUnicode, salt, keyLength);
        }
    }
}
