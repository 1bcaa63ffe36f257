/*
 * Integer start and end bounds, both settable after creation.
 */
namespace Infragistics.Documents.Reports.Report.Section
{
	public interface IRange
	{
		int Start
		{
			get;
			set;
		}

		int End
		{
			get;
			set;
		}
	}
}
