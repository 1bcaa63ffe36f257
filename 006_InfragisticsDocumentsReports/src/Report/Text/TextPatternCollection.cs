/*
 * Typed list of text patterns with no members of its own.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text
{
	internal class TextPatternCollection : List< TextPattern >
	{
	}
}
