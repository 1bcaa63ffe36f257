namespace Infragistics.Documents.Excel.FormulaUtilities;

/// <summary>
/// Whitespace kinds as bytes 0 to 6, pairing spaces and carriage returns before the next token, an
/// opening paren and a closing paren, then spaces after an equality sign.
/// </summary>
internal enum WhitespaceType : byte
{
    SpacesBeforeNextToken,
    CarriageReturnsBeforeNextToken,
    SpacesBeforeOpeningParens,
    CarriageReturnsBeforeOpeningParens,
    SpacesBeforeClosingParens,
    CarriageReturnsBeforeClosingParens,
    SpacesFollowEqualitySign
}
