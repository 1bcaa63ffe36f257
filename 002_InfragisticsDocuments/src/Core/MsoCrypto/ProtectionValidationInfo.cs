using System;
using System.Linq;
using System.Security.Cryptography;

namespace Infragistics.Documents.Core.MsoCrypto {

    internal abstract class ProtectionValidationInfo {

        public static ProtectionValidationInfo Create(ushort xorObfuscationVerifier) {
            return new XorObfuscation(xorObfuscationVerifier);
        }

        public static ProtectionValidationInfo Create(string algorithmName, byte[] hashValue, byte[] saltValue, uint spinCount) {
            return new Strict(algorithmName, hashValue, saltValue, spinCount);
        }

        /// <summary>
        /// Produces a new strict verifier using a fresh random 16-byte salt, SHA-512 and 100000
        /// rounds. The out values must be stored with the returned hash, because ValidatePassword
        /// needs all of them to reproduce it.
        /// </summary>
        public static byte[] GetStrictVerifier(byte[] passwordUnicode, out string algorithmName, out byte[] saltValue, out uint spinCount) {
            return Strict.GetVerifier(passwordUnicode, out algorithmName, out saltValue, out spinCount);
        }

        public static ushort GetXorObfuscationVerifier(byte[] passwordUnicode) {
            return XorObfuscation.GetVerifier(passwordUnicode);
        }

        internal bool HasVerifier() {

            if (this.GetXorObfuscationVerifier() is ushort && this.GetXorObfuscationVerifier() != 0) {
                return true;
            }

            if (this.GetStrictVerifier(out _, out _, out _, out _)) {
                return true;
            };

            return false;
        }

        public abstract bool GetStrictVerifier(out string algorithmName, out byte[] hashValue, out byte[] saltValue, out uint? spinCount);

        public abstract ushort? GetXorObfuscationVerifier();

        public abstract bool ValidatePassword(byte[] passwordUnicode);

        // XOR Obfuscation -----------------------------------------------------

        private sealed class XorObfuscation : ProtectionValidationInfo {

            private readonly ushort _verifier;

            public XorObfuscation(ushort verifier) {
                _verifier = verifier;
            }

            public override bool GetStrictVerifier(out string algorithmName, out byte[] hashValue, out byte[] saltValue, out uint? spinCount) {
                algorithmName = null;
                hashValue = saltValue = null;
                spinCount = null;
                return false;
            }

            public override ushort? GetXorObfuscationVerifier() {
                return _verifier;
            }

            public override bool ValidatePassword(byte[] passwordUnicode) {
                return _verifier == GetVerifier(passwordUnicode);
            }

            public static ushort GetVerifier(byte[] passwordUnicode) {
                return InPlaceXorObfuscationTransform.CreateXorPasswordHashUnicode(passwordUnicode);
            }

        }

        // Strict ({Algorithm Name, Hash Value, Salt Value, Spin Count} ---------------

        private sealed class Strict : ProtectionValidationInfo {

            private const string DefaultAlgorithmName = "SHA-512";

            private const int DefaultSpinCount = 100000;

            private const int SaltSize = 16;

            private readonly string _algorithmName;
            private readonly byte[] _hashValue;
            private readonly byte[] _saltValue;
            private readonly uint _spinCount;

            public Strict(string algorithmName, byte[] hashValue, byte[] saltValue, uint spinCount) {
                _algorithmName = algorithmName;
                _hashValue = hashValue;
                _saltValue = saltValue;
                _spinCount = spinCount;
            }

            public override bool GetStrictVerifier(out string algorithmName, out byte[] hashValue, out byte[] saltValue, out uint? spinCount) {
                algorithmName = _algorithmName;
                hashValue = _hashValue;
                saltValue = _saltValue;
                spinCount = _spinCount;
                return true;
            }

            public override ushort? GetXorObfuscationVerifier() {
                return null;
            }

            public override bool ValidatePassword(byte[] passwordUnicode) {
                // Recomputes the hash with the stored algorithm, salt and spin count.
                // SequenceEqual requires both the same length and the same bytes.
                return _hashValue.SequenceEqual(GetVerifier(passwordUnicode, _algorithmName, _saltValue, _spinCount));
            }

            public static byte[] GetVerifier(byte[] passwordUnicode, out string algorithmName, out byte[] saltValue, out uint spinCount) {

                algorithmName = DefaultAlgorithmName;
                saltValue = new byte[SaltSize];

                // Generate Salt Value randomly.
                using (var rng = new RNGCryptoServiceProvider())
                    rng.GetBytes(saltValue);

                spinCount = DefaultSpinCount;

                return GetVerifier(passwordUnicode, algorithmName, saltValue, spinCount);
            }

            /// <summary>
            /// Computes H(salt + password), then spinCount rounds of H(previous hash + counter),
            /// where the counter is the four bytes BitConverter gives for the loop index. For
            /// example, spinCount 2 gives H(H(H(salt + password) + 0) + 1), and spinCount 0 gives
            /// just the first hash. A null salt hashes the password alone.
            /// </summary>
            private static byte[] GetVerifier(byte[] passwordUnicode, string algorithmName, byte[] saltValue, uint spinCount) {

                var hashAlgorithm = CryptoUtilities.CreateHashAlgorithm(algorithmName);

                if (saltValue != null)
                    hashAlgorithm.TransformBlock(saltValue, 0, saltValue.Length, null, 0);

                hashAlgorithm.TransformFinalBlock(passwordUnicode, 0, passwordUnicode.Length);

                var hash = hashAlgorithm.Hash;

                // Feed it through some iterations.
                for (int iteration = 0; iteration < spinCount; iteration++) {
                    // Resets the algorithm after TransformFinalBlock so each round starts a fresh
                    // hash rather than continuing the previous one.
                    hashAlgorithm.Initialize();

                    hashAlgorithm.TransformBlock(hash, 0, hash.Length, null, 0);
                    // sizeof(uint) is 4, which matches the four bytes GetBytes returns for the int
                    // counter.
                    hashAlgorithm.TransformFinalBlock(BitConverter.GetBytes(iteration), 0, sizeof(uint));

                    hash = hashAlgorithm.Hash;
                }

                return hash;
            }

        }

    }

}
