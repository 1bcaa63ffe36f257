namespace Infragistics.Documents.Core.MsoCrypto
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A transformation for XOR obfuscation inplace.
    /// </summary>
    internal abstract class InPlaceXorObfuscationTransform : InPlaceTransform
    {
        /// <summary>
        /// A transformation supporting only reading.
        /// </summary>
        private sealed class ReadTransform : InPlaceXorObfuscationTransform
        {
            /// <summary>
            /// The offset in the xor array index
            /// </summary>
            public int _xorArrayIndexOffset;

            /// <summary>
            /// Initializes a new instance of the <see cref="ReadTransform"/> class.
            /// </summary>
            /// <param name="passwordAnsi">The password ANSI.</param>
            public ReadTransform(byte[] passwordAnsi)
                : base(passwordAnsi)
            {
            }

            /// <summary>
            /// Sets the current length of the block.
            /// Required for specifying the initial offset in the xor array per block
            /// </summary>
            /// <param name="blockLength">Length of the block.</param>
            public override void SetCurrentBlockLength(int blockLength)
            {
                base.SetCurrentBlockLength(blockLength);
                // Reads start their XOR index this many bytes further on, matching the write side,
                // which starts at the position just past the block.
                _xorArrayIndexOffset = blockLength;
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
                // Example: position 100 with block length 8 starts at index (100 + 8) % 16 = 12.
                var xorArrayIndex = (uint)((streamPosition + this._xorArrayIndexOffset) % _xorArray.Length);
                var end = offset + count;
                for (int i = offset; i < end; i++)
                {
                    // XOR first, then rotate right 5 bits; this is the exact inverse of the write
                    // side's rotate left 5 then XOR.
                    buffer[i] = RotateRight5Bits((byte)(buffer[i] ^ _xorArray[xorArrayIndex]));
                    // The index wraps at 16, the XOR array length.
                    xorArrayIndex = (xorArrayIndex + 1) % 16;
                }
            }
        }

        /// <summary>
        /// A transformation based on in-place-edit transformations which is supporting only writing.
        /// </summary>
        private sealed class WriteTransform : InPlaceXorObfuscationTransform
        {
            /// <summary>
            /// An encryption range.
            /// </summary>
            private struct Range
            {
                /// <summary>
                /// Start position of the range.
                /// </summary>
                public long Start { get; set; }

                /// <summary>
                /// Exclusive end position of the range.
                /// </summary>
                public long EndExclusive { get; set; }

                /// <summary>
                /// Initializes a new instance of the <see cref="Range"/> struct.
                /// </summary>
                /// <param name="start">The start position.</param>
                /// <param name="endExclusive">The exclusive end position.</param>
                public Range(long start, long endExclusive)
                    : this()
                {
                    Start = start;
                    EndExclusive = endExclusive;
                }

                /// <summary>
                /// Returns a <see cref="System.String" /> that represents this instance.
                /// </summary>
                /// <returns>
                /// A <see cref="System.String" /> that represents this instance.
                /// </returns>
                public override string ToString()
                {
                    return "[" + Start + ", " + EndExclusive + ")";
                }
            }

            /// <summary>
            /// The ranges to encrypt sorted by start of each range.
            /// </summary>
            private readonly List<Range> _encryptionRangesSorted = new List<Range>();

            /// <summary>
            /// Initializes a new instance of the <see cref="WriteTransform"/> class.
            /// </summary>
            /// <param name="passwordAnsi">The password ANSI.</param>
            public WriteTransform(byte[] passwordAnsi)
                : base(passwordAnsi)
            {
            }

            public override void OnPostProcessComplete()
            {
                // Drops the recorded ranges once post-processing finishes, so later writes are
                // tracked from scratch.
                this._encryptionRangesSorted.Clear();
            }

            /// <summary>
            /// Post-processes the block at the current position.
            /// </summary>
            /// <param name="stream">The stream.</param>
            /// <param name="blockLength">The block length.</param>
            protected override void PostProcessBlockCore(System.IO.Stream stream, int blockLength)
            {
                var streamPosition = stream.Position;
                var buffer = new byte[blockLength];
                stream.Read(buffer, 0, blockLength);
                // The index starts from the position after the read, which is block start +
                // blockLength, mod 16; a block at 100 of length 8 gives 12, matching
                // ReadTransform.
                var xorArrayIndex = (uint)(stream.Position % _xorArray.Length);
                stream.Position = streamPosition;
                for (var i = 0; i < blockLength; i++)
                {
                    if (IsInRange(streamPosition))
                    {
                        buffer[i] = (byte)(RotateLeft5Bits(buffer[i]) ^ this._xorArray[xorArrayIndex]);
                    }

                    xorArrayIndex++;
                    xorArrayIndex %= 16; // _xorArray.Length
                    streamPosition++;
                }

                stream.Write(buffer, 0, blockLength);
            }

            /// <summary>
            /// Tells callers to call PostProcessBlock after each block, since TransformCore leaves
            /// the data unchanged.
            /// </summary>
            public override bool SupportsPostProcessingBlocks
            {
                get { return true; }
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
                // if append-only, do encryption only in post-processing
                var pastEnd = streamPosition + count;
                // TransformCore never touches the buffer; it only records [streamPosition,
                // pastEnd) in the sorted, non-overlapping range list, appending at the end by
                // default.
                var indexWhereInsert = _encryptionRangesSorted.Count;
                for (var i = _encryptionRangesSorted.Count - 1; i >= 0; i--)
                {
                    var range = _encryptionRangesSorted[i];
                    // Overlapping or touching ranges merge; example: [0, 10) and a 5-byte write at
                    // 10 become [0, 15).
                    if (streamPosition <= range.EndExclusive && range.Start <= pastEnd)
                    {
                        // current range is intersecting
                        range.Start = Math.Min(streamPosition, range.Start);
                        range.EndExclusive = Math.Max(pastEnd, range.EndExclusive);
                        // Earlier ranges reaching the new start are folded in too, and i is
                        // decremented so it still indexes the merged range after each removal.
                        for (int j = i - 1; j >= 0; j--)
                        {
                            if (_encryptionRangesSorted[j].EndExclusive < streamPosition)
                            {
                                break;
                            }

                            // The write may start before the earlier range, so the smaller start
                            // is kept.
                            range.Start = Math.Min(range.Start, _encryptionRangesSorted[j].Start);
                            _encryptionRangesSorted.RemoveAt(j);

                            i--;
                        }

                        _encryptionRangesSorted[i] = range;
                        return;
                    }

                    // Ranges are sorted and disjoint, so once one ends before the new start, no
                    // earlier one can intersect.
                    if (range.EndExclusive < streamPosition)
                    {
                        break;
                    }

                    // This range lies after the new one, so inserting before it keeps the order.
                    indexWhereInsert = i;
                }

                _encryptionRangesSorted.Insert(indexWhereInsert, new Range(streamPosition, pastEnd));
            }

            /// <summary>
            /// Determines whether the specified value is in range.
            /// </summary>
            /// <param name="currentStreamPosition">The current stream position to check.</param>
            /// <returns>Whether the specified value is in a range.</returns>
            private bool IsInRange(long currentStreamPosition)
            {
                for (var i = 0; i < _encryptionRangesSorted.Count; i++)
                {
                    var range = _encryptionRangesSorted[i];
                    if (currentStreamPosition < range.Start)
                    {
                        // the ranges are sorted, so no point looking any further
                        return false;
                    }

                    if (currentStreamPosition < range.EndExclusive)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// An array of padding bytes.
        /// </summary>
        private static readonly byte[] PadArray = new byte[] {
                                                         0xBB, 0xFF, 0xFF, 0xBA, 0xFF, 0xFF, 0xB9, 0x80,
                                                         0x00, 0xBE, 0x0F, 0x00, 0xBF, 0x0F, 0x00
                                                     };

        /// <summary>
        /// Initial codes for keys.
        /// </summary>
        private static readonly ushort[] InitialCode = new ushort[] {
                                                            0xE1F0, 0x1D0F, 0xCC9C, 0x84C0, 0x110C, 0x0E10,
                                                            0xF1CE, 0x313E, 0x1872, 0xE139, 0xD40F, 0x84F9, 
                                                            0x280C, 0xA96A, 0x4EC3
                                                        };

        /// <summary>
        /// XorMatrix
        /// </summary>
        private static readonly ushort[] XorMatrix = new ushort[]
                                                   {
                                                       0xAEFC, 0x4DD9, 0x9BB2, 0x2745, 0x4E8A, 0x9D14, 0x2A09,
                                                       0x7B61, 0xF6C2, 0xFDA5, 0xEB6B, 0xC6F7, 0x9DCF, 0x2BBF,
                                                       0x4563, 0x8AC6, 0x05AD, 0x0B5A, 0x16B4, 0x2D68, 0x5AD0,
                                                       0x0375, 0x06EA, 0x0DD4, 0x1BA8, 0x3750, 0x6EA0, 0xDD40,
                                                       0xD849, 0xA0B3, 0x5147, 0xA28E, 0x553D, 0xAA7A, 0x44D5,
                                                       0x6F45, 0xDE8A, 0xAD35, 0x4A4B, 0x9496, 0x390D, 0x721A,
                                                       0xEB23, 0xC667, 0x9CEF, 0x29FF, 0x53FE, 0xA7FC, 0x5FD9,
                                                       0x47D3, 0x8FA6, 0x0F6D, 0x1EDA, 0x3DB4, 0x7B68, 0xF6D0,
                                                       0xB861, 0x60E3, 0xC1C6, 0x93AD, 0x377B, 0x6EF6, 0xDDEC,
                                                       0x45A0, 0x8B40, 0x06A1, 0x0D42, 0x1A84, 0x3508, 0x6A10,
                                                       0xAA51, 0x4483, 0x8906, 0x022D, 0x045A, 0x08B4, 0x1168,
                                                       0x76B4, 0xED68, 0xCAF1, 0x85C3, 0x1BA7, 0x374E, 0x6E9C,
                                                       0x3730, 0x6E60, 0xDCC0, 0xA9A1, 0x4363, 0x86C6, 0x1DAD,
                                                       0x3331, 0x6662, 0xCCC4, 0x89A9, 0x0373, 0x06E6, 0x0DCC,
                                                       0x1021, 0x2042, 0x4084, 0x8108, 0x1231, 0x2462, 0x48C4
                                                   };

        /// <summary>
        /// 16 bytes derived once from the password; index i serves stream positions that are i mod
        /// 16.
        /// </summary>
        private byte[] _xorArray;

        /// <summary>
        /// The password must be 1 to 15 bytes, because CreateXorKey indexes the 15-entry
        /// InitialCode with length - 1; empty or longer passwords throw.
        /// </summary>
        public InPlaceXorObfuscationTransform(byte[] passwordAnsi)
        {
            _xorArray = CreateXorArray(passwordAnsi);
        }

        /// <summary>
        /// Creates a transform based on a new password and outputs the prepended XORObfuscation.
        /// </summary>
        /// <param name="passwordUnicode">The password.</param>
        /// <param name="key">The key.</param>
        /// <param name="verificationBytes">The verification bytes.</param>
        /// <returns>A new transform.</returns>
        public static InPlaceXorObfuscationTransform Create(byte[] passwordUnicode, out ushort key, out ushort verificationBytes)
        {
            // Converted first, so the key, the verifier and the XOR array all derive from the same
            // ANSI bytes.
            var passwordAnsi = GetPasswordAnsi(passwordUnicode);

            key = CreateXorKey(passwordAnsi);
            verificationBytes = CreateXorPasswordHash(passwordAnsi);
            // Writing uses WriteTransform; only VerifyPassword yields the reading form.
            return new WriteTransform(passwordAnsi);
        }

        /// <summary>
        /// Creates the XOR password hash.
        /// </summary>
        /// <param name="passwordUnicode">The password.</param>
        /// <returns>The verification key for the XOR obfuscation.</returns>
        public static ushort CreateXorPasswordHashUnicode(byte[] passwordUnicode)
        {
            return CreateXorPasswordHash(GetPasswordAnsi(passwordUnicode));
        }

        /// <summary>
        /// Returns a transform object if the password can be verified.
        /// </summary>
        /// <param name="passwordUnicode">The password.</param>
        /// <param name="key">The key.</param>
        /// <param name="verificationBytes">The verification bytes.</param>
        /// <returns>a transform object if the password can be verified</returns>
        public static InPlaceXorObfuscationTransform VerifyPassword(byte[] passwordUnicode, ushort key, ushort verificationBytes)
        {
            var passwordAnsi = GetPasswordAnsi(passwordUnicode);

            if (CreateXorPasswordHash(passwordAnsi) != verificationBytes)
            {
                // Null means the verifier does not match.
                return null;
            }

            return new ReadTransform(passwordAnsi);
        }

        /// <summary>
        /// Creates an XOR array based on a password.
        /// </summary>
        /// <param name="passwordAnsi">The ANSI password.</param>
        /// <returns>An XOR array.</returns>
        private static byte[] CreateXorArray(byte[] passwordAnsi)
        {
            var xorKey = CreateXorKey(passwordAnsi);

            // Index k below the length holds password byte k, and index k at or above it holds
            // PadArray[k - length]; each byte is XORed with the key's low byte at even indices and
            // its high byte at odd ones, then rotated right 1 bit.
            var xorArray = new byte[16];
            var smallerPosition = passwordAnsi.Length;
            if (smallerPosition % 2 == 1)
            {
                // Odd length, so start with a special case:
                var highByteOfXorKey = (byte)(xorKey >> 8);
                // With an odd length, that index is odd and gets PadArray[0] with the high byte;
                // the last password byte below it gets the low byte, leaving an even count for the
                // pair loop.
                xorArray[smallerPosition] = XorRor(PadArray[0], highByteOfXorKey);
                smallerPosition--;
                var lowByteOfXorKey = (byte)(xorKey & 0xFF);
                var lastByteOfUserPassword = passwordAnsi[passwordAnsi.Length - 1];
                xorArray[smallerPosition] = XorRor(lastByteOfUserPassword, lowByteOfXorKey);
            }

            // Fills pairs downward, with the odd index taking the high key byte and the even index
            // the low one.
            while (smallerPosition > 0)
            {
                smallerPosition--;
                var highByteOfXorKey = (byte)(xorKey >> 8);
                xorArray[smallerPosition] = XorRor(passwordAnsi[smallerPosition], highByteOfXorKey);
                smallerPosition--;
                var lowByteOfXorKey = (byte)(xorKey & 0xFF);
                xorArray[smallerPosition] = XorRor(passwordAnsi[smallerPosition], lowByteOfXorKey);
            }

            smallerPosition = 15;
            // Example: length 4 fills indices 15 down to 4 from PadArray[11] down to PadArray[0];
            // length 15 needs no padding here.
            int greaterPosition = 15 - passwordAnsi.Length;
            while (greaterPosition > 0)
            {
                byte highByteOfXorKey = (byte)(xorKey >> 8);
                xorArray[smallerPosition] = XorRor(PadArray[greaterPosition], highByteOfXorKey);
                smallerPosition--;
                greaterPosition--;
                byte lowByteOfXorKey = (byte)(xorKey & 0xFF);
                xorArray[smallerPosition] = XorRor(PadArray[greaterPosition], lowByteOfXorKey);
                smallerPosition--;
                greaterPosition--;
            }

            return xorArray;
        }

        /// <summary>
        /// Creates the XOR key.
        /// </summary>
        /// <param name="passwordAnsi">The ANSI password.</param>
        /// <returns>the XOR key</returns>
        private static ushort CreateXorKey(byte[] passwordAnsi)
        {
            // Length 0 gives index -1, and a length over 15 runs past InitialCode; both throw.
            ushort xorKey = InitialCode[passwordAnsi.Length - 1];
            // 0x68 is the last index of the 105-entry XorMatrix (15 bytes x 7 bits), and each
            // password byte consumes 7 entries, last byte first.
            int currentElement = 0x68;
            for (var i = passwordAnsi.Length - 1; i >= 0; i--)
            {
                byte tmp = passwordAnsi[i];
                // Tests the low 7 bits from bit 6 down, so bit 7 never affects the key; a 3-byte
                // password uses entries 84 to 104.
                for (byte j = 0; j < 7; j++)
                {
                    if ((tmp & 0x40) != 0)
                    {
                        xorKey ^= XorMatrix[currentElement];
                    }

                    tmp <<= 1;
                    currentElement--;
                }
            }

            return xorKey;
        }

        /// <summary>
        /// Creates the XOR key checkum.
        /// </summary>
        /// <param name="passwordAnsi">The ANSI password.</param>
        /// <returns>The XOR key checkum.</returns>
        private static ushort CreateXorPasswordHash(byte[] passwordAnsi)
        {
            ushort verifier = 0;

            ushort passwordAnsiLength = (ushort)passwordAnsi.Length;

            for (int i = passwordAnsiLength - 1; i >= 0; i--)
            {
                // Rotates left by 1 within 15 bits: bit 14 wraps to bit 0 and bit 15 stays clear.
                verifier = (ushort)((((verifier >> 14) & 0x0001) | ((verifier << 1) & 0x7FFF)));
                verifier ^= passwordAnsi[i];
            }

            // Example: the one-byte password 0x41 gives 0x41, which rotates to 0x82, then 0x82 ^ 1
            // ^ 0xCE4B = 0xCEC8.
            verifier = (ushort)((((verifier >> 14) & 0x0001) | ((verifier << 1) & 0x7FFF)));
            verifier ^= passwordAnsiLength;
            verifier ^= 0xCE4B;
            return verifier;
        }

        /// <summary>
        /// Gets a password ANSI.
        /// </summary>
        /// <param name="passwordUnicode">The password Unicode.</param>
        /// <returns>A password ANSI.</returns>
        private static byte[] GetPasswordAnsi(byte[] passwordUnicode)
        {
            // Encoding.Unicode reads the bytes as UTF-16 little-endian; the 1 to 15 length rule
            // applies to the resulting byte count, not to the character count.
            var password = System.Text.Encoding.Unicode.GetString(passwordUnicode);
            return Utilities.EncodingDefault.GetBytes(password);
        }

        /// <summary>
        /// Rotates the left by 5 bits.
        /// </summary>
        /// <param name="b">The value.</param>
        /// <returns>The value rotated.</returns>
        private static byte RotateLeft5Bits(byte b)
        {
            // Example: 0x01 becomes 0x20.
            return (byte)(((b << 5) | (b >> 3)) & 0xFF);
        }

        /// <summary>
        /// Rotates the right by 1 bit.
        /// </summary>
        /// <param name="b">The b.</param>
        /// <returns>the rotation</returns>
        private static byte RotateRight(int b)
        {
            // b arrives as a byte value and the mask keeps the result in 8 bits; example: 0x01
            // becomes 0x80.
            return (byte)(((b >> 1) | (b << 7)) & 0xFF);
        }

        /// <summary>
        /// Rotates the right by 5 bits.
        /// </summary>
        /// <param name="b">The b.</param>
        /// <returns>the rotation</returns>
        private static byte RotateRight5Bits(byte b)
        {
            // Shifting left 3 equals rotating right 5 in a byte; example: 0x20 becomes 0x01,
            // undoing RotateLeft5Bits.
            return (byte)(((b << 3) | (b >> 5)) & 0xFF);
        }

        /// <summary>
        /// Xors the bytes and rotates them.
        /// </summary>
        /// <param name="b1">The b1.</param>
        /// <param name="b2">The b2.</param>
        /// <returns>The value rotated.</returns>
        private static byte XorRor(byte b1, byte b2)
        {
            return RotateRight((byte)(b1 ^ b2));
        }
    }
}
