/*
 * A visitor that handles plain and formatted string elements, passing an argument and returning a
 * result.
 */
namespace Infragistics.Documents.Excel
{
	internal interface IStringElementVisitor<TArg, TResult>
	{
		TResult VisitFormattedStringElement(FormattedStringElement value, TArg argument);
		TResult VisitStringElement(StringElement value, TArg argument);
	}
}
