/*
 * Enumerations for 2009 SpreadsheetML extension types with schema-spelled members. Each uses the
 * default int backing, so its first member is 0 and the default.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    internal enum ST_AllocationMethod
    {
        equalAllocation,
        equalIncrement,
        weightedAllocation,
        weightedIncrement,
    }

    internal enum ST_Checked
    {
        /// <summary>
        /// Unchecked is 0 and Mixed 2, so an unset value reads as Unchecked.
        /// </summary>
        Unchecked,
        Checked,
        Mixed,
    }

    internal enum ST_DropStyle
    {
        combo,
        comboedit,
        simple,
    }

    internal enum ST_EditValidation
    {
        text,
        integer,
        number,
        reference,
        formula,
    }

    internal enum ST_OlapSlicerCacheSortOrder
    {
        natural,
        ascending,
        descending,
    }

    internal enum ST_PivotEditValueType
    {
        number,
        dateTime,
        @string,
        boolean,
        error,
    }

    internal enum ST_PivotShowAs
    {
        percentOfParent,
        percentOfParentRow,
        percentOfParentCol,
        percentOfRunningTotal,
        rankAscending,
        rankDescending,
    }

    internal enum ST_SelType
    {
        single,
        multi,
        extended,
    }

    internal enum ST_SlicerCacheCrossFilter
    {
        none,
        showItemsWithDataAtTop,
        showItemsWithNoData,
    }

}
