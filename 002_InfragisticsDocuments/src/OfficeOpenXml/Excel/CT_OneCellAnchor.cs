/*
 * Anchor fixed to one cell marker and sized by an extent; Accept routes to the visitor's one-cell
 * method and passes the argument through.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
  // CT_OneCellAnchor
  internal class CT_OneCellAnchor : EG_Anchor
  {
    public CT_Marker From { get; set; }

    public CT_PositiveSize2D Ext { get; set; }

    public override TResult Accept<TArg, TResult>(IEG_AnchorVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
    {
      return visitor.VisitCT_OneCellAnchor(this, argument);
    }
  }
}
