namespace Infragistics.Documents.Core.MsoCrypto
{
    using System;
    using System.Linq;
    using System.Security.Cryptography;

    /// <summary>
    /// An encryption transform using RC4 inplace, not considering the password check.
    /// </summary>
    internal sealed class InPlaceRC4EncryptionTransform : InPlaceTransform
    {
        /// <summary>
        /// Same rekeying scheme: block = position / 1024, offset = position % 1024.
        /// </summary>
        private const int RC4Alignment = 1024;

        private readonly byte[] _hashedPassword;
        private readonly RC4 _rc4;
        private int _currentRC4Block = -1;
        /// <summary>
        /// -1 forces a rekey on the first call.
        /// </summary>
        private int _currentPositionInRC4Block = -1;

        /// <summary>
        /// Instances come only from Create or VerifyPassword, which derive the hashed password.
        /// </summary>
        private InPlaceRC4EncryptionTransform(byte[] hashedPassword)
        {
            _hashedPassword = hashedPassword;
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
                var rc4Block = (int)(streamPosition / RC4Alignment);
                var positionInRC4Block = (int)(streamPosition % RC4Alignment);
                VerifyPosition(rc4Block, positionInRC4Block);
                // Keeps each ConvertData call inside one 1024-byte block.
                var newCount = Math.Min(count, RC4Alignment - positionInRC4Block);
                _rc4.ConvertData(buffer, offset, newCount);
                _currentPositionInRC4Block += newCount;
                streamPosition += newCount;
                offset += newCount;
                count -= newCount;
            }
        }

        /// <summary>
        /// Creates a transform object and generates salt and encrypted verifier.
        /// </summary>
        /// <param name="passwordUnicode">The password to use.</param>
        /// <param name="salt">The salt to be generated.</param>
        /// <param name="encryptedVerifier">The encrypted verifier to be generated.</param>
        /// <param name="encryptedVerifierHash">The encrypted verifier hash to be generated.</param>
        /// <returns>a transform object for generating the package</returns>
        public static InPlaceRC4EncryptionTransform Create(
            byte[] passwordUnicode,
            out byte[] salt,
            out byte[] encryptedVerifier,
            out byte[] encryptedVerifierHash)
        {
            // 2.3.6.1 Encrypting the Document
            salt = new byte[16];
            // The salt is 16 random bytes, and the buffer size in HashPassword assumes exactly
            // this length.
            new RNGCryptoServiceProvider().GetBytes(salt);

            // Verifier when password is generated is a randomly-generated 16 - byte array.
            var verifier = new byte[16];
            new RNGCryptoServiceProvider().GetBytes(verifier);

            // The Verifier Hash in this case is the MD5 hash of that value.
            byte[] verifierHash = MD5.Create().ComputeHash(verifier);

            var hashedPassword = HashPassword(passwordUnicode, salt);
            var rc4 = new RC4();
            // The verifier and its hash are encrypted in one continuous block 0 keystream,
            // verifier first; VerifyPassword decrypts them in the same order.
            InitializeRC4(rc4, hashedPassword, 0);
            rc4.ConvertData(verifier);
            rc4.ConvertData(verifierHash);

            // Both arrays were encrypted in place, so the outputs are the ciphertexts.
            encryptedVerifier = verifier;
            encryptedVerifierHash = verifierHash;
            return new InPlaceRC4EncryptionTransform(hashedPassword);
        }

        /// <summary>
        /// Returns a transform object if the password can be verified.
        /// </summary>
        /// <param name="passwordUnicode">The password to use.</param>
        /// <param name="salt">The salt to use.</param>
        /// <param name="encryptedVerifier">The encrypted verifier.</param>
        /// <param name="encryptedVerifierHash">The encrypted verifier hash.</param>
        /// <returns>a transform object if the password can be verified</returns>
        public static InPlaceRC4EncryptionTransform VerifyPassword(
            byte[] passwordUnicode,
            byte[] salt,
            byte[] encryptedVerifier,
            byte[] encryptedVerifierHash)
        {
            var hashedPassword = HashPassword(passwordUnicode, salt);

            // verfy
            var rc4 = new RC4();
            InitializeRC4(rc4, hashedPassword, 0);
            // Decrypts the caller's arrays in place, so after this they hold plaintext.
            rc4.ConvertData(encryptedVerifier);
            rc4.ConvertData(encryptedVerifierHash);
            var md5 = Utilities.ComputeMD5Hash(encryptedVerifier);
            // Null means the password does not match.
            if (!encryptedVerifierHash.SequenceEqual(md5))
            {
                return null;
            }

            return new InPlaceRC4EncryptionTransform(hashedPassword);
        }

        /// <summary>
        /// Hashes the password.
        /// </summary>
        /// <param name="passwordUnicode">The password to hash.</param>
        /// <param name="salt">The salt to use.</param>
        /// <returns>a hashed password</returns>
        private static byte[] HashPassword(byte[] passwordUnicode, byte[] salt)
        {
            // Only the first 5 bytes of the password MD5 are used.
            byte[] passwordMd5 = Utilities.ComputeMD5Hash(passwordUnicode);

            const int keySizeInBytes = 5;

            // Initialize password key
            byte[] passwordKey = new byte[keySizeInBytes];
            Buffer.BlockCopy(passwordMd5, 0, passwordKey, 0, keySizeInBytes);

            // 336 = 16 repetitions of (5 key bytes + 16 salt bytes); a longer salt makes the copy
            // throw, and a shorter one leaves trailing zeros.
            const int hashedPasswordLength = 336;
            var hashedPassword = new byte[hashedPasswordLength];
            int location = 0;
            for (var i = 0; i < 16; i++)
            {
                Buffer.BlockCopy(passwordKey, 0, hashedPassword, location, passwordKey.Length);
                location += passwordKey.Length;
                Buffer.BlockCopy(salt, 0, hashedPassword, location, salt.Length);
                location += salt.Length;
            }

            // The 16-byte result; InitializeRC4 uses only its first 5 bytes.
            return Utilities.ComputeMD5Hash(hashedPassword);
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

            if (_currentRC4Block != rc4Block || _currentPositionInRC4Block > positionInRC4Block)
            {
                InitializeRC4(_rc4, _hashedPassword, rc4Block);
                _currentRC4Block = rc4Block;
                _currentPositionInRC4Block = 0;
            }

            if (_currentPositionInRC4Block == positionInRC4Block)
            {
                return;
            }

            // Skips the keystream forward to the target offset.
            _rc4.AdvanceState(positionInRC4Block - _currentPositionInRC4Block);
            _currentPositionInRC4Block = positionInRC4Block;
        }

        /// <summary>
        /// Initializes the RC4.
        /// </summary>
        /// <param name="rc4">The RC4 state to initialize.</param>
        /// <param name="hashedPassword">The hashed password.</param>
        /// <param name="rc4Block">The RC4 block.</param>
        private static void InitializeRC4(RC4 rc4, byte[] hashedPassword, int rc4Block)
        {
            // 2.3.6.2 RC4 Encryption
            // Step 5. Hash the key from step 3 using the MD5 hash algorithm.
            var hashAlgorithm = MD5.Create();
            hashAlgorithm.Initialize();
            // First 5 bytes of the hashed password, then the 4-byte block number in BitConverter
            // byte order; the whole 16-byte MD5 becomes the RC4 key.
            hashAlgorithm.TransformBlock(hashedPassword, 0, 5, null, 0);
            hashAlgorithm.TransformFinalBlock(BitConverter.GetBytes(rc4Block), 0, 4);
            var key = hashAlgorithm.Hash;

            rc4.InitializeState(key);
        }
    }
}
