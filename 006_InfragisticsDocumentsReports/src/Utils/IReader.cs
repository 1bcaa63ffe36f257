/*
 * Reads bytes, blocks and primitive values from a source; ReadBlock either returns a new array of
 * the given size or fills a caller-supplied buffer.
 */
namespace Infragistics.Documents.Reports.Utils
{
	public interface IReader
	{

		int ReadByte();
		byte[] ReadBlock(int size);
		void ReadBlock(byte[] buffer);
		void ReadBlock(byte[] buffer, int size);
		void ReadBlock(byte[] buffer, int offset, int size);

		char ReadChar();
		bool ReadBoolean();
		short ReadShort();
		int ReadInt();
		float ReadFloat();

		void Close();
	}
}
