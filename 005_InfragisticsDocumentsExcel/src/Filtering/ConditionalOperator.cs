namespace Infragistics.Documents.Excel.Filtering;

/// <summary>
/// Joins two filter conditions with And (0) or Or (1).
/// </summary>
public enum ConditionalOperator
{
    And,
    Or
}
