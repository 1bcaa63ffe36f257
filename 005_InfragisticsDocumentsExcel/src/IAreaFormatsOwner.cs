/*
 * The contract for owners of per-area formats. It combines format proxy ownership, a cached
 * collection and workbook access with read-only and modification checks.
 */
using Infragistics.Documents;

namespace Infragistics.Documents.Excel
{
	internal interface IAreaFormatsOwner<TArea> : IWorksheetCellFormatProxyOwner, IGenericCachedCollectionEx, IWorkbookProvider
	{
		bool IsReadOnly { get; }

		void OnAreaFormatAdded(TArea area, WorksheetCellFormatData format);
		void VerifyCanBeModified();
	}
}
