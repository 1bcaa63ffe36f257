using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	internal class LoadOnDemandTree<T> where T : class
	{
	}
}
