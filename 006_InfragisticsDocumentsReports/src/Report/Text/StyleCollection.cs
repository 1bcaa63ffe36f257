/*
 * Typed list of styles with no members of its own.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text
{
	internal class StyleCollection : List< Style >
	{
	}
}
