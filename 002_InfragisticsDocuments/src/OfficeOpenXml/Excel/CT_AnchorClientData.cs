/*
 * Holds two flags carried as client data on an anchor; both are false by default.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
  // CT_AnchorClientData
  internal class CT_AnchorClientData
  {
    public bool FLocksWithSheet { get; set; }

    public bool FPrintsWithSheet { get; set; }
  }
}
