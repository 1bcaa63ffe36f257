/*
 * Holds one byte array in a read-only field that is set once at construction.
 */
namespace Infragistics.Documents.Core
{
	internal class BinaryData
	{
		public readonly byte[] Buffer;

		public BinaryData(byte[] buffer)
		{ 
			this.Buffer = buffer;
		}
	}
}
