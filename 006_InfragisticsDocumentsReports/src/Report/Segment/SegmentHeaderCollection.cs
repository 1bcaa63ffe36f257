/*
 * Typed list of segment headers with no members of its own.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Segment
{
	internal class SegmentHeaderCollection : List< SegmentHeader >
	{
	}
}
