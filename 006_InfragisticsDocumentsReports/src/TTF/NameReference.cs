/*
 * Holds the platform, length and offset of the record chosen for one name ID while the name table
 * is parsed; a Length of zero means none has been chosen yet.
 */
namespace Infragistics.Documents.Reports.TTF
{
	internal class NameReference
	{
		private ushort _platform;
		private ushort _length;
		private ushort _offset;
		
		public ushort Length
		{
			get { return _length; }
			set { _length = value; }
		}
		
		public ushort Offset
		{
			get { return _offset; }
			set { _offset = value; }
		}
		
		public ushort Platform
		{
			get { return _platform; }
			set { _platform = value; }
		}
		
	}
}
