/*
 * Writes bytes, blocks and primitive values in the same set as IReader. Close ends writing and
 * returns an IMarker that gives access to a FileBuffer.
 */
namespace Infragistics.Documents.Reports.Utils
{
	public interface IWriter
	{

		void WriteByte(byte b);
		void WriteBlock(byte[] buffer);
		void WriteBlock(byte[] buffer, int size);
		void WriteBlock(byte[] buffer, int offset, int size);

		void WriteChar(char value);
		void WriteBoolean(bool value);
		void WriteShort(short value);
		void WriteInt(int value);
		void WriteFloat(float value);

		IMarker Close();

	}
}
