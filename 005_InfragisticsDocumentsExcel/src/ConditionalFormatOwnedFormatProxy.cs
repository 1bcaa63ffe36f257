/*
 * Lets a conditional format own the cell-format data that the shared format proxy edits. Element
 * is always read from the owner's CellFormatData. BeforeSet stores the proxy's element back on the
 * owner. AfterSet tells the workbook that the conditional format changed. The constructor seeds
 * the base with the owner's current format data.
 */
namespace Infragistics.Documents.Excel
{
    using Infragistics.Documents.Excel.ConditionalFormatting;

    internal sealed class ConditionalFormatOwnedFormatProxy : WorksheetCellFormatProxy
    {
        public ConditionalFormatOwnedFormatProxy(GenericCachedCollectionEx<WorksheetCellFormatData> collection, ConditionalFormatBase conditionalFormat) : base(conditionalFormat.CellFormatData, collection, conditionalFormat)
        {
        }

        public override void AfterSet(GenericCachedCollection<WorksheetCellFormatData> collection)
        {
            // The workbook is notified only after the base has finished applying the set.
            base.AfterSet(collection);
            ((ConditionalFormatBase) base.Owner).NotifyWorkbookOnConditionalFormatChanged();
        }

        public override GenericCachedCollection<WorksheetCellFormatData> BeforeSet(bool willModifyElement)
        {
            ConditionalFormatBase owner = base.Owner as ConditionalFormatBase;
            GenericCachedCollection<WorksheetCellFormatData> collection = base.BeforeSet(willModifyElement);
            // This runs after base.BeforeSet, so the owner stores whichever element the base call
            // leaves on the proxy. The Element getter then reads that element back from the owner.
            owner.CellFormatData = this.element;
            return collection;
        }

        public override WorksheetCellFormatData Element
        {
            get
            {
                ConditionalFormatBase owner = base.Owner as ConditionalFormatBase;
                return owner.CellFormatData;
            }
        }

        protected internal override Worksheet Worksheet
        {
            get
            {
                ConditionalFormatBase owner = base.Owner as ConditionalFormatBase;
                if (owner == null)
                {
                    return null;
                }
                return owner.Worksheet;
            }
        }
    }
}
