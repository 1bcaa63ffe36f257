/*
 * Anchor placed at a fixed position with a fixed size rather than against cells; Accept hands
 * itself and the argument to the visitor's absolute-anchor method.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
  // CT_AbsoluteAnchor
  internal class CT_AbsoluteAnchor : EG_Anchor
  {
    public CT_Point2D Pos { get; set; }

    public CT_PositiveSize2D Ext { get; set; }

    public override TResult Accept<TArg, TResult>(IEG_AnchorVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
    {
      return visitor.VisitCT_AbsoluteAnchor(this, argument);
    }
  }
}
