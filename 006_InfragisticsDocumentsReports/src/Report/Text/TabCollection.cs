/*
 * Typed list of tabs with no members of its own.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text
{
	internal class TabCollection : List< Tab >
	{
	}
}
