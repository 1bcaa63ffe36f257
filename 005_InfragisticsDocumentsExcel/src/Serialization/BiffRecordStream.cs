using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Infragistics.Documents.Core.MsoCrypto;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// One record of a BIFF file, split over blocks: the record itself and the CONTINUE records
	/// after it, each at most <see cref="MaxBlockLength"/> bytes of data.
	/// </summary>
	/// <remarks>
	/// <p>When loading, the whole record is read when the stream is created, and
	/// <see cref="Position"/> and <see cref="Length"/> count the bytes of the record's data
	/// (the block headers are left out).</p>
	/// <p>When saving, the data goes straight to the workbook stream: <see cref="Position"/> counts
	/// from the first byte of the record's data (CONTINUE headers written so far included), a
	/// CONTINUE header is written whenever a block is full or capped, and the block lengths are
	/// filled in when a block ends.</p>
	/// <p>Text whose characters go on in the next block starts that block with a new option byte,
	/// as the format requires; the string readers and writers here handle that.</p>
	/// </remarks>
	internal abstract class BiffRecordStream : Stream, IBiffRecordStream
	{
		#region Constants

		public const int MaxBlockLength = 8224;
		private const int HeaderLength = 4;

		#endregion // Constants

		#region Member Variables

		private readonly bool _isLoading;
		private readonly ushort _recordType;
		private readonly ushort _continueRecordType;
		private BiffRecordStream _parentStream;
		private readonly List<BiffRecordStream> _subStreams = new List<BiffRecordStream>();

		// Loading
		private byte[] _data;
		private readonly List<int> _blockStarts = new List<int>();
		private readonly List<long> _blockStreamPositions = new List<long>();
		private int _position;
		private bool _isTransformed;
		private readonly long _recordStartPosition;
		private readonly long _endUnderlyingStreamPosition;

		// Saving
		private readonly Stream _underlyingStream;
		private readonly List<long> _blockHeaderPositions = new List<long>();
		private long _currentBlockDataStart;
		private long _endPosition;
		private bool _isDisposed;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Reads the record that starts at the current position of <paramref name="underlyingStream"/>.
		/// </summary>
		protected BiffRecordStream(Stream underlyingStream, ushort continueRecordType)
		{
			this._isLoading = true;
			this._continueRecordType = continueRecordType;
			this._recordStartPosition = underlyingStream.Position;

			BinaryReader reader = new BinaryReader(underlyingStream);

			if (underlyingStream.Length - underlyingStream.Position < HeaderLength)
			{
				this._data = new byte[0];
				this._endUnderlyingStreamPosition = underlyingStream.Position;
				return;
			}

			this._recordType = reader.ReadUInt16();
			int length = reader.ReadUInt16();

			MemoryStream data = new MemoryStream();
			this.ReadBlock(underlyingStream, length, data);

			// The CONTINUE records that follow belong to this record.
			while (underlyingStream.Length - underlyingStream.Position >= HeaderLength)
			{
				long headerPosition = underlyingStream.Position;
				ushort nextType = reader.ReadUInt16();

				if (nextType != continueRecordType || this._recordType == continueRecordType)
				{
					underlyingStream.Position = headerPosition;
					break;
				}

				int nextLength = reader.ReadUInt16();
				this.ReadBlock(underlyingStream, nextLength, data);
			}

			this._data = data.ToArray();
			this._endUnderlyingStreamPosition = underlyingStream.Position;
		}

		/// <summary>
		/// Starts a record of type <paramref name="recordType"/> at the current position of <paramref name="underlyingStream"/>.
		/// </summary>
		protected BiffRecordStream(Stream underlyingStream, ushort recordType, ushort continueRecordType)
		{
			this._isLoading = false;
			this._underlyingStream = underlyingStream;
			this._recordType = recordType;
			this._continueRecordType = continueRecordType;
			this._recordStartPosition = underlyingStream.Position;

			this.StartBlock(recordType);
		}

		#endregion // Constructors

		#region Abstract Members

		/// <summary>
		/// The transform that decrypts (loading) or encrypts (saving) record data, or null.
		/// </summary>
		protected abstract InPlaceTransform RecordTransform { get; }

		/// <summary>
		/// The save manager when saving; otherwise null.
		/// </summary>
		public abstract WorkbookSaveManager SaveManager { get; }

		#endregion // Abstract Members

		#region Properties

		public override bool CanRead
		{
			get { return this._isLoading; }
		}

		public override bool CanSeek
		{
			get { return true; }
		}

		public override bool CanWrite
		{
			get { return !this._isLoading; }
		}

		/// <summary>
		/// When saving, the number of bytes that still fit in the current block.
		/// </summary>
		public int BytesAvailableInCurrentBlock
		{
			get { return MaxBlockLength - this.PositionInCurrentBlock; }
		}

		/// <summary>
		/// The position in the workbook stream just past this record.
		/// </summary>
		public long EndUnderlyingStreamPosition
		{
			get { return this._isLoading ? this._endUnderlyingStreamPosition : this._endPosition; }
		}

		public bool IsLoading
		{
			get { return this._isLoading; }
		}

		public override long Length
		{
			get
			{
				if (this._isLoading)
					return this._data.Length;

				return this._endPosition - this.DataStartPosition;
			}
		}

		/// <summary>
		/// The stream of the record this one was started inside of, or null.
		/// </summary>
		public BiffRecordStream ParentStream
		{
			get { return this._parentStream; }
		}

		IBiffRecordStream IBiffRecordStream.ParentStreamRaw
		{
			get { return this._parentStream; }
			set { this._parentStream = (BiffRecordStream)value; }
		}

		public override long Position
		{
			get
			{
				if (this._isLoading)
					return this._position;

				return this._underlyingStream.Position - this.DataStartPosition;
			}
			set
			{
				if (this._isLoading)
				{
					if (value < 0 || value > this._data.Length)
						throw new ArgumentOutOfRangeException("value");

					this._position = (int)value;
				}
				else
				{
					this._underlyingStream.Position = this.DataStartPosition + value;
				}
			}
		}

		/// <summary>
		/// When saving, the position in the workbook stream of the first byte of the record's data.
		/// </summary>
		private long DataStartPosition
		{
			get { return this._recordStartPosition + HeaderLength; }
		}

		/// <summary>
		/// The offset of the current position in its block.
		/// </summary>
		public int PositionInCurrentBlock
		{
			get
			{
				if (this._isLoading)
					return this._position - this._blockStarts[this.GetBlockIndex(this._position)];

				return (int)(this._underlyingStream.Position - this._currentBlockDataStart);
			}
		}

		/// <summary>
		/// The record type id from the record's header.
		/// </summary>
		protected ushort RecordTypeValue
		{
			get { return this._recordType; }
		}

		/// <summary>
		/// The transform in use; a transform that changes nothing when the file is not encrypted.
		/// </summary>
		public InPlaceTransform Transform
		{
			get { return this.RecordTransform ?? InPlaceTransform.NoTransform; }
		}

		#endregion // Properties

		#region Methods

		#region Stream Overrides

		public override void Flush()
		{
			if (this._underlyingStream != null)
				this._underlyingStream.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			this.EnsureTransformed();

			int available = Math.Min(count, this._data.Length - this._position);

			if (available <= 0)
				return 0;

			Buffer.BlockCopy(this._data, this._position, buffer, offset, available);
			this._position += available;
			return available;
		}

		public override int ReadByte()
		{
			this.EnsureTransformed();

			if (this._position >= this._data.Length)
				return -1;

			return this._data[this._position++];
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Begin:
					this.Position = offset;
					break;
				case SeekOrigin.Current:
					this.Position = this.Position + offset;
					break;
				default:
					this.Position = this.Length + offset;
					break;
			}

			return this.Position;
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			while (count > 0)
			{
				// Writing over data already written (after seeking back) keeps the blocks as they are.
				if (this._underlyingStream.Position < this._endPosition)
				{
					int overwrite = (int)Math.Min(count, this._endPosition - this._underlyingStream.Position);
					this._underlyingStream.Write(buffer, offset, overwrite);
					offset += overwrite;
					count -= overwrite;
					continue;
				}

				if (this.BytesAvailableInCurrentBlock == 0)
					this.CapCurrentBlock();

				int chunk = Math.Min(count, this.BytesAvailableInCurrentBlock);
				this._underlyingStream.Write(buffer, offset, chunk);
				this._endPosition = this._underlyingStream.Position;
				offset += chunk;
				count -= chunk;
			}
		}

		public override void WriteByte(byte value)
		{
			this.Write(new byte[] { value }, 0, 1);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !this._isDisposed)
			{
				this._isDisposed = true;

				if (!this._isLoading)
				{
					int lastBlock = this._blockHeaderPositions.Count - 1;
					if (lastBlock > 0 && this._endPosition == this._currentBlockDataStart)
					{
						// A CONTINUE block that nothing was written to is left out.
						this._endPosition = this._blockHeaderPositions[lastBlock];
						this._blockHeaderPositions.RemoveAt(lastBlock);
						this._underlyingStream.Position = this._endPosition;
					}
					else
					{
						this._underlyingStream.Position = this._endPosition;
						this.FinishBlock();
					}
				}

				this.OnDisposed();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Called once when the stream is disposed.
		/// </summary>
		protected virtual void OnDisposed()
		{
		}

		#endregion // Stream Overrides

		#region Blocks

		/// <summary>
		/// Adds a stream of a record that is handled while this one is.
		/// </summary>
		public void AddSubStream(BiffRecordStream stream)
		{
			stream._parentStream = this;
			this._subStreams.Add(stream);
		}

		/// <summary>
		/// When saving, ends the current block so that what follows goes into a CONTINUE record.
		/// </summary>
		public void CapCurrentBlock()
		{
			this._underlyingStream.Position = this._endPosition;
			this.FinishBlock();
			this.StartBlock(this._continueRecordType);
		}

		/// <summary>
		/// The position in the workbook stream of the record's header.
		/// </summary>
		public long GetStartOfRecord()
		{
			return this._recordStartPosition;
		}

		private void ReadBlock(Stream underlyingStream, int length, MemoryStream data)
		{
			this._blockStarts.Add((int)data.Length);
			this._blockStreamPositions.Add(underlyingStream.Position);

			byte[] block = new byte[length];
			int read = 0;
			while (read < length)
			{
				int count = underlyingStream.Read(block, read, length - read);
				if (count <= 0)
					break;
				read += count;
			}

			data.Write(block, 0, read);
		}

		private void StartBlock(ushort type)
		{
			this._blockHeaderPositions.Add(this._underlyingStream.Position);

			byte[] header = new byte[HeaderLength];
			header[0] = (byte)type;
			header[1] = (byte)(type >> 8);
			this._underlyingStream.Write(header, 0, HeaderLength);

			this._currentBlockDataStart = this._underlyingStream.Position;
			this._endPosition = this._currentBlockDataStart;
		}

		private void FinishBlock()
		{
			long headerPosition = this._blockHeaderPositions[this._blockHeaderPositions.Count - 1];
			int length = (int)(this._endPosition - this._currentBlockDataStart);

			// Encryption works on the data in place; the headers stay readable.
			InPlaceTransform transform = this.RecordTransform;
			if (transform != null && length > 0 && !transform.IsEncryptionSuspended)
			{
				byte[] data = new byte[length];
				this._underlyingStream.Position = this._currentBlockDataStart;
				this._underlyingStream.Read(data, 0, length);
				transform.SetCurrentBlockLength(length);
				transform.Transform(this._currentBlockDataStart, data, 0, length);
				this._underlyingStream.Position = this._currentBlockDataStart;
				this._underlyingStream.Write(data, 0, length);
			}

			this._underlyingStream.Position = headerPosition + 2;
			this._underlyingStream.Write(new byte[] { (byte)length, (byte)(length >> 8) }, 0, 2);
			this._underlyingStream.Position = this._endPosition;
		}

		private int GetBlockIndex(int position)
		{
			for (int i = this._blockStarts.Count - 1; i > 0; i--)
			{
				if (this._blockStarts[i] <= position)
					return i;
			}

			return 0;
		}

		/// <summary>
		/// Whether a block (other than the first) starts at <paramref name="position"/>.
		/// </summary>
		private bool IsBlockStart(int position)
		{
			for (int i = 1; i < this._blockStarts.Count; i++)
			{
				if (this._blockStarts[i] == position)
					return true;
			}

			return false;
		}

		/// <summary>
		/// The end of the block that holds <paramref name="position"/>.
		/// </summary>
		private int GetBlockEnd(int position)
		{
			int index = this.GetBlockIndex(position);
			return index + 1 < this._blockStarts.Count ? this._blockStarts[index + 1] : this._data.Length;
		}

		/// <summary>
		/// Decrypts the data the first time it is read, so records that are never encrypted can
		/// suspend the transform after the stream is created.
		/// </summary>
		private void EnsureTransformed()
		{
			if (this._isTransformed || !this._isLoading)
				return;

			this._isTransformed = true;

			InPlaceTransform transform = this.RecordTransform;
			if (transform == null || transform.IsEncryptionSuspended)
				return;

			for (int i = 0; i < this._blockStarts.Count; i++)
			{
				int start = this._blockStarts[i];
				int end = i + 1 < this._blockStarts.Count ? this._blockStarts[i + 1] : this._data.Length;
				transform.SetCurrentBlockLength(end - start);
				transform.Transform(this._blockStreamPositions[i], this._data, start, end - start);
			}
		}

		#endregion // Blocks

		#region Read

		private byte[] ReadExact(int count)
		{
			byte[] buffer = new byte[count];
			int read = this.Read(buffer, 0, count);

			if (read < count)
				throw new EndOfStreamException();

			return buffer;
		}

		public byte[] ReadBytes(int count)
		{
			count = Math.Max(0, Math.Min(count, (int)(this.Length - this.Position)));
			return this.ReadExact(count);
		}

		public double ReadDouble()
		{
			return BitConverter.ToDouble(this.ReadExact(8), 0);
		}

		public short ReadInt16()
		{
			return BitConverter.ToInt16(this.ReadExact(2), 0);
		}

		public int ReadInt32()
		{
			return BitConverter.ToInt32(this.ReadExact(4), 0);
		}

		public long ReadInt64()
		{
			return BitConverter.ToInt64(this.ReadExact(8), 0);
		}

		public ushort ReadUInt16()
		{
			return BitConverter.ToUInt16(this.ReadExact(2), 0);
		}

		public uint ReadUInt32()
		{
			return BitConverter.ToUInt32(this.ReadExact(4), 0);
		}

		public ulong ReadUInt64()
		{
			return BitConverter.ToUInt64(this.ReadExact(8), 0);
		}

		/// <summary>
		/// Reads <paramref name="count"/> characters that start with an option byte; a block
		/// boundary inside the characters is followed by a new option byte.
		/// </summary>
		private string ReadCharacters(int count, bool isUnicode)
		{
			StringBuilder sb = new StringBuilder(count);

			for (int i = 0; i < count; i++)
			{
				if (i > 0 && this.IsBlockStart(this._position))
					isUnicode = (this.ReadByte() & 0x01) != 0;

				if (isUnicode)
					sb.Append((char)this.ReadUInt16());
				else
					sb.Append((char)this.ReadByte());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Reads a string (XLUnicodeRichExtendedString) whose character count is stored before it
		/// as an 8 or 16 bit number.
		/// </summary>
		public StringElement ReadFormattedString(LengthType lengthType)
		{
			int length = lengthType == LengthType.EightBit ? this.ReadByte() : this.ReadUInt16();
			return this.ReadFormattedString(length);
		}

		/// <summary>
		/// Reads a string of <paramref name="length"/> characters that starts with its option byte.
		/// </summary>
		public StringElement ReadFormattedString(int length)
		{
			this.EnsureTransformed();

			if (this._position >= this._data.Length)
				return new StringElement(string.Empty);

			byte options = (byte)this.ReadByte();
			bool isUnicode = (options & 0x01) != 0;
			bool hasExtendedData = (options & 0x04) != 0;
			bool hasRuns = (options & 0x08) != 0;

			int runCount = hasRuns ? this.ReadUInt16() : 0;
			int extendedDataLength = hasExtendedData ? this.ReadInt32() : 0;

			string text = this.ReadCharacters(length, isUnicode);

			List<KeyValuePair<ushort, ushort>> runs = null;
			if (runCount > 0)
			{
				runs = new List<KeyValuePair<ushort, ushort>>(runCount);
				for (int i = 0; i < runCount; i++)
				{
					ushort firstChar = this.ReadUInt16();
					ushort fontIndex = this.ReadUInt16();
					runs.Add(new KeyValuePair<ushort, ushort>(firstChar, fontIndex));
				}
			}

			// The phonetic data (ExtRst) is not kept.
			if (extendedDataLength > 0)
				this.Position = Math.Min(this.Length, this.Position + extendedDataLength);

			return this.CreateStringElement(text, runs);
		}

		/// <summary>
		/// Creates the string element for loaded text and its formatting runs (first character, font index).
		/// </summary>
		protected virtual StringElement CreateStringElement(string text, List<KeyValuePair<ushort, ushort>> runs)
		{
			return new StringElement(text);
		}

		/// <summary>
		/// Reads a string with a 16-bit character count and an option byte (XLUnicodeString).
		/// </summary>
		public string ReadXLUnicodeString()
		{
			int length = this.ReadUInt16();
			return this.ReadXLUnicodeStringNoCch(length);
		}

		/// <summary>
		/// Reads <paramref name="length"/> characters that start with an option byte (XLUnicodeStringNoCch).
		/// </summary>
		public string ReadXLUnicodeStringNoCch(int length)
		{
			bool isUnicode = (this.ReadByte() & 0x01) != 0;
			return this.ReadCharacters(length, isUnicode);
		}

		/// <summary>
		/// Reads a string with a 16-bit character count and UTF-16 characters (LPWideString).
		/// </summary>
		public string ReadLPWideString()
		{
			int length = this.ReadUInt16();
			return this.ReadCharacters(length, true);
		}

		/// <summary>
		/// Reads UTF-16 characters up to a zero character.
		/// </summary>
		public string ReadNullTerminatedUnicodeString()
		{
			StringBuilder sb = new StringBuilder();

			while (this.Position + 2 <= this.Length)
			{
				char c = (char)this.ReadUInt16();
				if (c == '\0')
					break;
				sb.Append(c);
			}

			return sb.ToString();
		}

		#endregion // Read

		#region Read From Buffer

		/// <summary>
		/// Makes sure <paramref name="data"/> holds <paramref name="count"/> bytes from
		/// <paramref name="dataIndex"/> on. The buffer is a copy of the record that ends at the
		/// stream's position: when it runs out, the rest of the current block (and further blocks
		/// if needed) is appended, so indexes into the buffer stay valid. A buffer handed in empty
		/// is filled on first use.
		/// </summary>
		private void EnsureBuffer(int count, ref byte[] data, ref int dataIndex)
		{
			if (data == null)
			{
				data = new byte[0];
				dataIndex = 0;
			}

			if (dataIndex + count <= data.Length)
				return;

			this.EnsureTransformed();

			int needed = dataIndex + count - data.Length;
			int end = this.GetBlockEnd(this._position);
			while (end - this._position < needed && end < this._data.Length)
				end = this.GetBlockEnd(end);

			this.AppendToBuffer(end - this._position, ref data);

			if (data.Length < dataIndex + count)
				throw new EndOfStreamException();
		}

		// Appends the next count bytes of the record to the buffer and moves the stream past them.
		private void AppendToBuffer(int count, ref byte[] data)
		{
			byte[] newData = new byte[data.Length + count];
			Buffer.BlockCopy(data, 0, newData, 0, data.Length);
			Buffer.BlockCopy(this._data, this._position, newData, data.Length, count);

			this._position += count;
			data = newData;
		}

		/// <summary>
		/// Reads a string at the position that <paramref name="dataIndex"/> stands for through the
		/// stream (which knows the blocks a string goes on in), then moves the buffer past it.
		/// </summary>
		private StringElement ReadFormattedStringFromBuffer(Func<StringElement> read, ref byte[] data, ref int dataIndex)
		{
			if (data == null)
			{
				data = new byte[0];
				dataIndex = 0;
			}

			this.EnsureTransformed();

			int start = this._position - data.Length + dataIndex;
			this._position = start;
			StringElement result = read();
			int consumed = this._position - start;

			// The buffer keeps its bytes up to dataIndex and gets the string's bytes after them.
			byte[] kept = new byte[dataIndex];
			Buffer.BlockCopy(data, 0, kept, 0, dataIndex);
			this._position = start;
			this.AppendToBuffer(consumed, ref kept);

			data = kept;
			dataIndex += consumed;
			return result;
		}

		public byte ReadByteFromBuffer(ref byte[] data, ref int dataIndex)
		{
			this.EnsureBuffer(1, ref data, ref dataIndex);
			return data[dataIndex++];
		}

		public byte[] ReadBytesFromBuffer(int count, ref byte[] data, ref int dataIndex)
		{
			this.EnsureBuffer(count, ref data, ref dataIndex);
			byte[] result = new byte[count];
			Buffer.BlockCopy(data, dataIndex, result, 0, count);
			dataIndex += count;
			return result;
		}

		public double ReadDoubleFromBuffer(ref byte[] data, ref int dataIndex)
		{
			this.EnsureBuffer(8, ref data, ref dataIndex);
			double value = BitConverter.ToDouble(data, dataIndex);
			dataIndex += 8;
			return value;
		}

		public short ReadInt16FromBuffer(ref byte[] data, ref int dataIndex)
		{
			this.EnsureBuffer(2, ref data, ref dataIndex);
			short value = BitConverter.ToInt16(data, dataIndex);
			dataIndex += 2;
			return value;
		}

		public int ReadInt32FromBuffer(ref byte[] data, ref int dataIndex)
		{
			this.EnsureBuffer(4, ref data, ref dataIndex);
			int value = BitConverter.ToInt32(data, dataIndex);
			dataIndex += 4;
			return value;
		}

		public ushort ReadUInt16FromBuffer(ref byte[] data, ref int dataIndex)
		{
			this.EnsureBuffer(2, ref data, ref dataIndex);
			ushort value = BitConverter.ToUInt16(data, dataIndex);
			dataIndex += 2;
			return value;
		}

		public uint ReadUInt32FromBuffer(ref byte[] data, ref int dataIndex)
		{
			this.EnsureBuffer(4, ref data, ref dataIndex);
			uint value = BitConverter.ToUInt32(data, dataIndex);
			dataIndex += 4;
			return value;
		}

		public StringElement ReadFormattedStringFromBuffer(LengthType lengthType, ref byte[] data, ref int dataIndex)
		{
			return this.ReadFormattedStringFromBuffer(() => this.ReadFormattedString(lengthType), ref data, ref dataIndex);
		}

		public StringElement ReadFormattedStringFromBuffer(int length, ref byte[] data, ref int dataIndex)
		{
			return this.ReadFormattedStringFromBuffer(() => this.ReadFormattedString(length), ref data, ref dataIndex);
		}

		/// <summary>
		/// Reads the cell address of a reference token: the row, then the column with the relative
		/// flags in its two high bits (bit 14 the row, bit 15 the column).
		/// </summary>
		public FormulaUtilities.CellAddress ReadFormulaCellAddressFromBuffer(ref byte[] data, ref int dataIndex)
		{
			ushort row = this.ReadUInt16FromBuffer(ref data, ref dataIndex);
			ushort column = this.ReadUInt16FromBuffer(ref data, ref dataIndex);

			return new FormulaUtilities.CellAddress(row, (column & 0x4000) != 0, (short)(column & 0x3FFF), (column & 0x8000) != 0);
		}

		/// <summary>
		/// Reads the range of an area token: the first and last rows, then the first and last
		/// columns with their relative flags.
		/// </summary>
		public FormulaUtilities.CellAddressRange ReadFormulaCellAddressRangeFromBuffer(ref byte[] data, ref int dataIndex)
		{
			ushort firstRow = this.ReadUInt16FromBuffer(ref data, ref dataIndex);
			ushort lastRow = this.ReadUInt16FromBuffer(ref data, ref dataIndex);
			ushort firstColumn = this.ReadUInt16FromBuffer(ref data, ref dataIndex);
			ushort lastColumn = this.ReadUInt16FromBuffer(ref data, ref dataIndex);

			return new FormulaUtilities.CellAddressRange(
				new FormulaUtilities.CellAddress(firstRow, (firstColumn & 0x4000) != 0, (short)(firstColumn & 0x3FFF), (firstColumn & 0x8000) != 0),
				new FormulaUtilities.CellAddress(lastRow, (lastColumn & 0x4000) != 0, (short)(lastColumn & 0x3FFF), (lastColumn & 0x8000) != 0));
		}

		/// <summary>
		/// Reads a count and that many absolute ranges (first row, last row, first column, last column).
		/// </summary>
		public List<FormulaUtilities.CellAddressRange> ReadFormulaCellAddressRangeListFromBuffer(ref byte[] data, ref int dataIndex)
		{
			int count = this.ReadUInt16FromBuffer(ref data, ref dataIndex);
			List<FormulaUtilities.CellAddressRange> ranges = new List<FormulaUtilities.CellAddressRange>(count);

			for (int i = 0; i < count; i++)
			{
				ushort firstRow = this.ReadUInt16FromBuffer(ref data, ref dataIndex);
				ushort lastRow = this.ReadUInt16FromBuffer(ref data, ref dataIndex);
				ushort firstColumn = this.ReadUInt16FromBuffer(ref data, ref dataIndex);
				ushort lastColumn = this.ReadUInt16FromBuffer(ref data, ref dataIndex);

				ranges.Add(new FormulaUtilities.CellAddressRange(
					new FormulaUtilities.CellAddress(firstRow, false, (short)firstColumn, false),
					new FormulaUtilities.CellAddress(lastRow, false, (short)lastColumn, false)));
			}

			return ranges;
		}

		#endregion // Read From Buffer

		#region Write

		public void Write(byte value)
		{
			this.WriteByte(value);
		}

		public void Write(sbyte value)
		{
			this.WriteByte((byte)value);
		}

		public void Write(bool value)
		{
			this.WriteByte(value ? (byte)1 : (byte)0);
		}

		public void Write(short value)
		{
			this.WriteByteArray(BitConverter.GetBytes(value));
		}

		public void Write(ushort value)
		{
			this.WriteByteArray(BitConverter.GetBytes(value));
		}

		public void Write(int value)
		{
			this.WriteByteArray(BitConverter.GetBytes(value));
		}

		public void Write(uint value)
		{
			this.WriteByteArray(BitConverter.GetBytes(value));
		}

		public void Write(long value)
		{
			this.WriteByteArray(BitConverter.GetBytes(value));
		}

		public void Write(ulong value)
		{
			this.WriteByteArray(BitConverter.GetBytes(value));
		}

		public void Write(double value)
		{
			this.WriteByteArray(BitConverter.GetBytes(value));
		}

		public void Write(byte[] value)
		{
			this.WriteByteArray(value);
		}

		/// <summary>
		/// Writes the option byte and the characters of <paramref name="value"/>, with no count
		/// (the caller writes it); the same as <see cref="WriteXLUnicodeStringNoCch"/>.
		/// </summary>
		public void Write(string value)
		{
			this.WriteXLUnicodeStringNoCch(value);
		}

		/// <summary>
		/// Writes the count of <paramref name="value"/> as an 8 or 16 bit number, then its option byte and characters.
		/// </summary>
		public void Write(string value, LengthType lengthType)
		{
			this.WriteString(value, lengthType);
		}

		/// <summary>
		/// Writes a string element the way <see cref="ReadFormattedString(LengthType)"/> reads it.
		/// </summary>
		public void Write(StringElement value, LengthType lengthType)
		{
			FormattedStringElement formatted = value as FormattedStringElement;
			this.WriteString(value == null ? string.Empty : value.UnformattedString, lengthType, formatted != null && formatted.HasFormatting ? formatted.FormattingRuns : null);
		}

		/// <summary>
		/// Writes a count and the absolute ranges that fit in the current block, as
		/// <see cref="ReadFormulaCellAddressRangeListFromBuffer"/> reads them; returns how many were written.
		/// </summary>
		public int Write(List<FormulaUtilities.CellAddressRange> ranges, bool writeAll)
		{
			int count = ranges.Count;

			if (!writeAll)
				count = Math.Min(count, Math.Max(0, (this.BytesAvailableInCurrentBlock - 2) / 8));

			this.Write((ushort)count);

			for (int i = 0; i < count; i++)
			{
				FormulaUtilities.CellAddressRange range = ranges[i];
				this.Write((ushort)range.TopLeftCellAddress.Row);
				this.Write((ushort)range.BottomRightCellAddress.Row);
				this.Write((ushort)range.TopLeftCellAddress.Column);
				this.Write((ushort)range.BottomRightCellAddress.Column);
			}

			return count;
		}

		/// <summary>Writes the whole content of <paramref name="data"/> (data prepared before the record's own fields).</summary>
		public void Write(MemoryStream data)
		{
			if (data == null)
				return;

			this.Write(data.ToArray());
		}

		public void WriteByteArray(byte[] buffer)
		{
			if (buffer == null || buffer.Length == 0)
				return;

			this.Write(buffer, 0, buffer.Length);
		}

		public void WriteDouble(double value)
		{
			this.Write(value);
		}

		public void WriteString(string value, LengthType lengthType)
		{
			this.WriteString(value, lengthType, null);
		}

		// The count, option byte, run count and first character go in one block; the formatting
		// runs (first character, font index, which skips 4) follow the characters.
		private void WriteString(string value, LengthType lengthType, List<FormattingRunBase> runs)
		{
			value = value ?? string.Empty;

			if (this._underlyingStream.Position >= this._endPosition && this.BytesAvailableInCurrentBlock < (lengthType == LengthType.EightBit ? 4 : 5) + (runs == null ? 0 : 2))
				this.CapCurrentBlock();

			if (lengthType == LengthType.EightBit)
				this.WriteByte((byte)value.Length);
			else
				this.Write((ushort)value.Length);

			if (runs == null)
			{
				this.WriteXLUnicodeStringNoCch(value);
				return;
			}

			this.WriteByte(0x09);
			this.Write((ushort)runs.Count);
			this.WriteCharacters(value);
			foreach (FormattingRunBase run in runs)
			{
				ushort fontIndex = run.HasFont ? run.GetFontInternal(this.SaveManager.Workbook).SaveIndex.GetValueOrDefault() : (ushort)0;
				this.Write((ushort)run.FirstFormattedCharAbsolute);
				this.Write((ushort)(fontIndex >= 4 ? fontIndex + 1 : fontIndex));
			}
		}

		/// <summary>
		/// Writes a string with a 16-bit count and an option byte (XLUnicodeString).
		/// </summary>
		public void WriteXLUnicodeString(string value)
		{
			this.WriteString(value, LengthType.SixteenBit);
		}

		/// <summary>
		/// Writes the option byte and the UTF-16 characters of <paramref name="value"/>; characters
		/// that go on in a new block are preceded by a new option byte.
		/// </summary>
		public void WriteXLUnicodeStringNoCch(string value)
		{
			value = value ?? string.Empty;

			// A block must have room for the option byte and the first character.
			if (this.BytesAvailableInCurrentBlock < 3)
				this.CapCurrentBlock();

			this.WriteByte(0x01);
			this.WriteCharacters(value);
		}

		/// <summary>
		/// Writes a string with a 16-bit count and UTF-16 characters (LPWideString).
		/// </summary>
		public void WriteLPWideString(string value)
		{
			value = value ?? string.Empty;
			this.Write((ushort)value.Length);

			foreach (char c in value)
				this.Write((ushort)c);
		}

		/// <summary>
		/// Writes the UTF-16 characters of <paramref name="value"/> and a zero character.
		/// </summary>
		public void WriteNullTerminatedUnicodeString(string value)
		{
			if (value != null)
			{
				foreach (char c in value)
					this.Write((ushort)c);
			}

			this.Write((ushort)0);
		}

		private void WriteCharacters(string value)
		{
			for (int i = 0; i < value.Length; i++)
			{
				if (this._underlyingStream.Position >= this._endPosition && this.BytesAvailableInCurrentBlock < 2)
				{
					this.CapCurrentBlock();
					this.WriteByte(0x01);
				}

				this.Write((ushort)value[i]);
			}
		}

		/// <summary>
		/// Writes a colour with its theme, index or RGB value (FullColorExt).
		/// </summary>
		public abstract void WriteFullColorExt(WorkbookColorInfo colorInfo, ColorableItem item);

		/// <summary>
		/// Writes a gradient fill (XFExtGradient).
		/// </summary>
		public abstract void WriteXFExtGradient(CellFillGradient gradientFill);

		#endregion // Write

		#endregion // Methods
	}
}
