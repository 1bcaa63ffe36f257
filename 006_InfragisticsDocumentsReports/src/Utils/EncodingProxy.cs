/*
 * Thin wrappers over System.Text.Encoding that read a code page, return ASCII and look up an
 * encoding by number. GetEncoding throws for a code page it cannot supply, and TextEncoding
 * catches that.
 */
using System.Text;

namespace Infragistics.Documents.Reports.Utils
{
	#region EncodingProxy

	internal static class EncodingProxy
	{
	#region Methods

		internal static int CodePage(Encoding en) { return en.CodePage; }

		internal static Encoding ASCII => Encoding.ASCII;

		internal static Encoding GetEncoding(int codePage) => Encoding.GetEncoding(codePage);

	#endregion // Methods
	} // EncodingProxy

	#endregion // EncodingProxy
} // Infragistics.Documents.Reports.Utils
