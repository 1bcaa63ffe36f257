/*
 * Creates a Writer over the given memory stream.
 */
using System.IO;

namespace Infragistics.Documents.Reports.XPS
{
	internal static class WriterFactory
	{
		public static Writer CreateWriter(MemoryStream stream)
		{
			return new Writer(stream);
		}
	}
}
