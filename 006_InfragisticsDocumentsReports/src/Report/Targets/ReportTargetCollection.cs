/*
 * A plain list of report targets with no members beyond List<ReportTarget>.
 */
using System.Collections.Generic;


namespace Infragistics.Documents.Reports.Report.Targets
{
	internal class ReportTargetCollection : List<ReportTarget>
	{
		public ReportTargetCollection()
		{
		}
	}
}
