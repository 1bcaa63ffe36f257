/*
 * Reads the start of a TrueType post table: it skips the version and keeps the italic angle and
 * the fixed-pitch flag.
 */
namespace Infragistics.Documents.Reports.TTF
{
	internal class Post
	{
		private int _italicAngle;
		private uint _isFixedPitch;
		
		public uint IsFixedPitch
		{
			get { return _isFixedPitch; }
		}
		
		public int ItalicAngle
		{
			get { return _italicAngle; }
		}
		
		public void Load(Reader reader)
		{
			reader.ReadInt();
			// The italic angle stays raw 16.16 fixed point, e.g. -12 degrees reads as -786432.
			_italicAngle = reader.ReadInt();
			// Skips the underline position and thickness.
			reader.ReadShort();
			reader.ReadShort();
			_isFixedPitch = reader.ReadUInt();
		}
		
	}
}
