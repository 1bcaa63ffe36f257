/*
 * Enumerates tick mark styles with explicit values 2, 3, 4 and 4142; zero names no member.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum TickMark
{
    Cross = 4,
    Inside = 2,
    None = 4142,
    Outside = 3
}
