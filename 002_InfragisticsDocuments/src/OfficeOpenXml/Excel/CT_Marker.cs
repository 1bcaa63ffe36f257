/*
 * Cell position given as column and row indexes, each paired with an ST_Coordinate offset.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
  // CT_Marker
  internal class CT_Marker
  {
    public int Col { get; set; }

    public ST_Coordinate ColOff { get; set; }

    public int Row { get; set; }

    public ST_Coordinate RowOff { get; set; }
  }
}
