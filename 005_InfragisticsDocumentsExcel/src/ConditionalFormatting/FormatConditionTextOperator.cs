namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Enumerates text match operators 0 to 3 in an order unlike CfTextOperator: BeginsWith is 0 here
/// but 2 there.
/// </summary>
public enum FormatConditionTextOperator
{
	BeginsWith,
	EndsWith,
	Contains,
	DoesNotContain
}
