/*
 * Immutable handle to one compressed block in a FileBuffer: the buffer it lives in, its byte
 * offset in the file and its compressed length. FileBuffer.Write creates it, and FileBuffer.Read
 * uses Position and Size to load the block.
 */
namespace Infragistics.Documents.Reports.Utils
{
	#region Marker

	internal class Marker : IMarker
	{
	#region Private members:

		private FileBuffer _fb;
		private long _position;
		private long _size;

	#endregion // Private members.

	#region Constructor:

		public Marker(FileBuffer fb, long position, long size)
		{
			_fb = fb;
			_position = position;
			_size = size;
		}

	#endregion // Constructor.

	#region Members:

		public FileBuffer FileBuffer
		{
			get
			{
				return _fb;
			}
		}

		public long Position
		{
			get
			{
				return _position;
			}
		}

		public long Size
		{
			get
			{
				return _size;
			}
		}

	#endregion // Members.
	} // class Marker

	#endregion // Marker
} // namespace Infragistics.Documents.Reports.Utils
