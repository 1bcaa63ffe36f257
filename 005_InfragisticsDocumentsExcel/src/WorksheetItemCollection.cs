using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	public abstract class WorksheetItemCollection<T> where T : class
	{
	}
}
