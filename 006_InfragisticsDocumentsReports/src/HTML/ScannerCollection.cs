/*
 * Ordered list of scanners; on a tie, ReadEscape returns the earliest accepting one.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.HTML
{
	public class ScannerCollection : List<Scanner>
	{
		public ScannerCollection()
			: base()
		{
		}
	}
}
