namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Enumerates polynomial trendline orders as bytes running 2 through 6, Second being 2, so a byte
/// cast gives the number.
/// </summary>
public enum TrendlinePolynomialOrder : byte
{
    Second = 2,
    Third,
    Fourth,
    Fifth,
    Sixth
}
