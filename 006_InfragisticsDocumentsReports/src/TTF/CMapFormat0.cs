/*
 * Reads a format-0 cmap subtable: skips three header fields, then keeps 256 one-byte glyph ids,
 * one per byte code.
 */
namespace Infragistics.Documents.Reports.TTF
{
    class CMapFormat0
    {
        byte[] _glyphIdArray;

        public byte[] GlyphIdArray
        {
            get { return _glyphIdArray; }
        }

        public void Load(Reader reader)
        {
            //skip format, length and language
            reader.ReadUShort();
            reader.ReadUShort();
            reader.ReadUShort();
            _glyphIdArray = reader.ReadBlock(256);
        }
    }
}
