/*
 * Implements the RC4 stream cipher and exposes it through the .NET SymmetricAlgorithm and
 * ICryptoTransform interfaces. RC4 holds the 256-byte permutation and two indices. InitializeState
 * sets them from a key, and ConvertData XORs data with the keystream, so the same call both
 * encrypts and decrypts. RC4Algorithm hands out RC4Transform instances keyed from its arguments,
 * and RC4Transform adapts ConvertData to block-transform calls of any length.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Infragistics.Documents.Core.MsoCrypto
{
	internal class RC4
	{
		const int StateSize = 256;

		byte[] _state = new byte[StateSize];
		int _pointerI;
		int _pointerJ;

		/// <summary>
		/// Steps the generator without producing output, so a caller can skip that many keystream
		/// bytes. Each byte handled by ConvertData also takes one step.
		/// </summary>
		public void AdvanceState(int stepCount = 1)
		{
			for (var i = 0; i < stepCount; i++)
			{
				_pointerI = (_pointerI + 1) % StateSize;
				_pointerJ = (_state[_pointerI] + _pointerJ) % StateSize;
				Swap(_state, _pointerI, _pointerJ);
			}
		}

		public void ConvertData(byte[] buffer)
		{
			ConvertData(buffer, 0, buffer.Length);
		}

		public void ConvertData(byte[] buffer, int offset, int count)
		{
			var end = offset + count;

			for (int i = offset; i < end; i++)
			{
				AdvanceState(1);
				// The keystream byte is state[(state[i] + state[j]) mod 256], taken after the
				// step. XORing the same keystream in twice restores the input.
				int indexT = (_state[_pointerI] + _state[_pointerJ]) % StateSize;
				buffer[i] = (byte)(buffer[i] ^ _state[indexT]);
			}
		}

		public void InitializeState(byte[] keyData)
		{
			int j;

			for (int i = 0; i < StateSize; ++i)
				_state[i] = (byte)i;
			_pointerI = 0;
			_pointerJ = 0;
			j = 0;
			for (int i = 0; i < StateSize; ++i)
			{
				// Key bytes repeat cyclically across the 256 swaps. For example, a 5-byte (40-bit)
				// key is used at positions 0..4, 0..4, and so on.
				j = (j + keyData[i % keyData.Length] + _state[i]) % StateSize;
				Swap(_state, i, j);
			}
		}

		private static void Swap(byte[] b1, int offset1, int offset2)
		{
			byte s2Value = b1[offset2];
			b1[offset2] = b1[offset1];
			b1[offset1] = s2Value;
		}
	}

	internal class RC4Algorithm : SymmetricAlgorithm
	{
		public RC4Algorithm()
		{
			// Allows keys from 40 to 128 bits in 8-bit steps, that is, 5 to 16 bytes.
			this.LegalKeySizesValue = new KeySizes[]
			{
				new KeySizes(40,    128,    8)
			};
		}

		/// <summary>
		/// RC4 ignores the IV, and decryption is the same XOR as encryption, so both factory
		/// methods build an identical transform.
		/// </summary>
		public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
		{
			var rc4 = new RC4Transform();
			rc4.InitializeState(rgbKey);
			return rc4;
		}

		public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
		{
			var rc4 = new RC4Transform();
			rc4.InitializeState(rgbKey);
			return rc4;
		}

		public override void GenerateKey()
		{
			var bytes = new byte[this.KeySize / 8];

			var rand = new RNGCryptoServiceProvider();
			rand.GetBytes(bytes);

			this.Key = bytes;
		}

		public override void GenerateIV()
		{
			var bytes = new byte[this.BlockSize / 8];

			var rand = new RNGCryptoServiceProvider();
			rand.GetBytes(bytes);

			this.IV = bytes;
		}
	}

	internal class RC4Transform : RC4, ICryptoTransform
	{
		private MemoryStream _current = new MemoryStream();

		public bool CanReuseTransform
		{
			get
			{
				return true;
			}
		}

		public bool CanTransformMultipleBlocks
		{
			get
			{
				return true;
			}
		}

		public int InputBlockSize
		{
			get
			{
				return 1;
			}
		}

		public int OutputBlockSize
		{
			get
			{
				return 1;
			}
		}

		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			// With no output buffer, the stream's length is first extended by inputCount. The
			// result is then written into the stream's buffer at its current position, which
			// TransformFinalBlock later returns.
			if (outputBuffer == null)
			{
				outputOffset = (int)_current.Position;
				_current.SetLength(_current.Position + inputCount);
				outputBuffer = _current.GetBuffer();
			}
			// Copies first and converts in place, so the input buffer is left unchanged.
			Buffer.BlockCopy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);
			ConvertData(outputBuffer, outputOffset, inputCount);
			return inputCount;
		}

		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			this.TransformBlock(inputBuffer, inputOffset, inputCount, null, 0);

			// ToArray returns only the stream's length, not the larger internal buffer. The stream
			// is then emptied for the next final block.
			byte[] buffer = _current.ToArray();
			_current.Position = 0;
			_current.SetLength(0);

			return buffer;
		}

		public void Dispose()
		{
		   _current.Dispose();
		}
	}
}
