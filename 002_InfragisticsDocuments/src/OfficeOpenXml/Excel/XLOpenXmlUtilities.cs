using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
  // XLOpenXmlUtilities
  internal static class XLOpenXmlUtilities
  {
    #region Methods
		/// <summary>
		/// Maps a cell type to its attribute text without reflection; each enum name matches the
		/// text that is written.
		/// </summary>
		public static string ToStringFast(this ST_CellType cellType)
		{
			// Don't use enum.ToString since that uses reflection and the enum name corresponds to the wire value.
			switch (cellType)
			{
				case ST_CellType.b:
					return "b";
				case ST_CellType.d:
					return "d";
				case ST_CellType.n:
					return "n";
				case ST_CellType.e:
					return "e";
				case ST_CellType.s:
					return "s";
				// Any value not listed, presumably str, writes "str"; the default label's position
				// does not affect matching.
				default:
					return "str";
				case ST_CellType.inlineStr:
					return "inlineStr";
			}
		}
		#endregion
  }
}
