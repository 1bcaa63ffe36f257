namespace Infragistics.Documents.OfficeOpenXml.Excel
{
    // Tells the three kinds of drawing anchor (EG_Anchor) apart.
    internal interface IEG_AnchorVisitor<TArg, TResult>
    {
        TResult VisitCT_AbsoluteAnchor(CT_AbsoluteAnchor value, TArg argument);
        TResult VisitCT_OneCellAnchor(CT_OneCellAnchor value, TArg argument);
        TResult VisitCT_TwoCellAnchor(CT_TwoCellAnchor value, TArg argument);
    }
}
