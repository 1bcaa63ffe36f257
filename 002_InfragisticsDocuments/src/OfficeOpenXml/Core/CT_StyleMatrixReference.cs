/*
 * Pairs a uint Idx with an optional EG_ColorChoice Color.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_StyleMatrixReference
	{
		public EG_ColorChoice Color { get; set; }

		public uint Idx { get; set; }
	}
}
