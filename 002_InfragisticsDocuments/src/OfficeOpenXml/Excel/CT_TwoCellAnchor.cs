/*
 * Anchor spanning two cell markers, From and To, plus an EditAs setting; Accept routes to the
 * visitor's two-cell method and passes the argument through unchanged.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
  // CT_TwoCellAnchor
  internal class CT_TwoCellAnchor : EG_Anchor
  {
    public ST_EditAs EditAs { get; set; }

    public CT_Marker From { get; set; }

    public CT_Marker To { get; set; }

    public override TResult Accept<TArg, TResult>(IEG_AnchorVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
    {
      return visitor.VisitCT_TwoCellAnchor(this, argument);
    }
  }
}
