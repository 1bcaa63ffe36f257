using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A cached collection whose elements are created by the collection itself, such as the cell
	/// formats of a workbook.
	/// </summary>
	internal class GenericCachedCollectionEx<T> : GenericCachedCollection<T>, IGenericCachedCollectionEx
		where T : GenericCacheElement
	{
		public GenericCachedCollectionEx(Workbook workbook)
			: base(workbook)
		{
		}

	}
}
