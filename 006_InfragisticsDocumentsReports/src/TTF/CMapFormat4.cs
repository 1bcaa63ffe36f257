/*
 * Reads a format-4 cmap subtable into parallel per-segment arrays (end codes, start codes, deltas,
 * range offsets) plus the trailing glyph id array, and exposes them unchanged through properties.
 * Load reads fields in file order, and the size of the glyph array is worked out from the subtable
 * length.
 */
namespace Infragistics.Documents.Reports.TTF
{
    class CMapFormat4
    {
        ushort _encodingId;
        ushort _length;
        ushort _segCountX2;

        ushort[] _endCount;
        ushort[] _startCount;
        short[] _idDelta;
        ushort[] _idRangeOffs;
        ushort[] _glyphIdArray;

        #region Properties

        public ushort EncodingId
        {
            get { return _encodingId; }
            set { _encodingId = value; }
        }

        public ushort[] EndCount
        {
            get { return _endCount; }
        }

        public ushort[] GlyphIdArray
        {
            get { return _glyphIdArray; }
        }

        public short[] IdDelta
        {
            get { return _idDelta; }
        }

        public ushort[] IdRangeOffs
        {
            get { return _idRangeOffs; }
        }

        public ushort Length
        {
            get { return _length; }
        }

        public ushort SegCountX2
        {
            get { return _segCountX2; }
        }

        public ushort[] StartCount
        {
            get { return _startCount; }
        }

        #endregion

        public void Load(Reader reader)
        {
            //skip format
            reader.ReadUShort();
            _length = reader.ReadUShort();
            //skip language
            reader.ReadUShort();
            _segCountX2 = reader.ReadUShort();

            //skip searchrange
            //skip entryselector
            //skip rangeshift
            reader.ReadUShort();
            reader.ReadUShort();
            reader.ReadUShort();

            int segCount = _segCountX2 / 2;
            // The 16 bytes are the seven header ushorts plus the reserved pad, and each segment
            // adds four ushorts; e.g. length 64 with segCountX2 8 gives segCount 4 and (64 - 48) /
            // 2 = 8 glyph ids.
            int glyphIdArrayLength = (_length - (16 + 8 * segCount)) / 2;

            _endCount = new ushort[segCount];
            _startCount = new ushort[segCount];
            _idDelta = new short[segCount];
            _idRangeOffs = new ushort[segCount];

            // When the length leaves no room, GlyphIdArray stays null and the final loop reads
            // nothing.
            if (glyphIdArrayLength > 0)
            {
                _glyphIdArray = new ushort[glyphIdArrayLength];
            }

            for (int i = 0; i < segCount; i++)
            {
                _endCount[i] = reader.ReadUShort();
            }

            //skip reserved
            reader.Stream.Position += 2;

            for (int i = 0; i < segCount; i++)
            {
                _startCount[i] = reader.ReadUShort();
            }

            for (int i = 0; i < segCount; i++)
            {
                _idDelta[i] = reader.ReadShort();
            }

            for (int i = 0; i < segCount; i++)
            {
                _idRangeOffs[i] = reader.ReadUShort();
            }

            for (int i = 0; i < glyphIdArrayLength; i++)
            {
                _glyphIdArray[i] = reader.ReadUShort();
            }
        }
    }
}
