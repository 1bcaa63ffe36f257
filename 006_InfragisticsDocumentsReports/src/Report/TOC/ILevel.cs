/*
 * Style, indents and leader format for one table-of-contents level from ITOC.AddLevel.
 */
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.TOC
{
	public interface ILevel
	{
		Style Style
		{
			get;
			set;
		}

		Indents Indents
		{
			get;
			set;
		}

		LeaderFormat Leader
		{
			get;
			set;
		}
	}
}
