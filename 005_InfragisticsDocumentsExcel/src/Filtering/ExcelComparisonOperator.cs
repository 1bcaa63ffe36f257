namespace Infragistics.Documents.Excel.Filtering;

/// <summary>
/// Enumerates filter comparison operators 0 to 11: six relational ones first, then text-pattern
/// operators in positive and negative pairs.
/// </summary>
public enum ExcelComparisonOperator
{
	Equals,
	NotEqual,
	GreaterThan,
	GreaterThanOrEqual,
	LessThan,
	LessThanOrEqual,
	BeginsWith,
	DoesNotBeginWith,
	EndsWith,
	DoesNotEndWith,
	Contains,
	DoesNotContain
}
