namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

/// <summary>
/// Internal choice for non-numeric elements in calculation: error (0), zero (1) or skip (2).
/// </summary>
internal enum NonNumericElementBehavior
{
    CausesError,
    TreatAsZero,
    Ignore
}
