using System;

using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Represents a formula in a cell that is part of a data table range, but not in the first row or column of the region.
    /// </summary>
    internal sealed class DataTableInteriorFormula : SingleTargetFormula, IRegionBlockingSingleCellComponent
    {
        #region Member Variables

        private readonly WorksheetDataTable _dataTable;

        #endregion // Member Variables

        #region Constructor

        // Initialize the cached value to 0. Excel sets it to 0 regardless of what the result of the first row/column is.
        // This is expected with how we calculate the data table so it should be fine.
        internal DataTableInteriorFormula(WorksheetDataTable dataTable)
            : base(dataTable)
        {
            _dataTable = dataTable;
            this.CalculatedValue = new CalcEngine.ExcelCalcValue(0d);
        } 
		#endregion Constructor

		#region Interface Implementations

		#region IRegionBlockingSingleValue Members

		/// <summary>
		/// Reports the data table as the owner, so these cells are handled as part of the table's
		/// blocked region.
		/// </summary>
		IRegionBlockingValue IRegionBlockingSingleCellComponent.OwningValue
        {
            get { return _dataTable; }
        }
		#endregion // IRegionBlockingSingleValue Members

		#endregion // Interface Implementations

		#region Base Class Overrides

		#region Clone

		internal override Formula Clone()
		{
			// The new instance starts with a calculated value of 0 again and does not copy this
			// instance's current value.
			return new DataTableInteriorFormula( this.DataTable );
		} 
		#endregion // Clone

		#region IsDataTableInteriorFormula

		internal override bool IsDataTableInteriorFormula
		{
			get { return true; }
		} 
		#endregion // IsDataTableInteriorFormula

		#region IsTargetThePrimaryOwnerOfValue

		public override bool IsTargetThePrimaryOwnerOfValue
		{
			get
			{
				FormulaUtilities.CalcEngine.CellCalcReference targetCell = this.TargetReference as FormulaUtilities.CalcEngine.CellCalcReference;

                // Ownership is checked against the first cell of InteriorCells, not the first row
                // or column of the whole table.
                WorksheetRegion dataTableRegion = _dataTable.InteriorCells;

				return (
                    targetCell != null &&
                    dataTableRegion != null &&
                    targetCell.Row.Index == dataTableRegion.FirstRow &&
                    targetCell.ColumnIndex == dataTableRegion.FirstColumnInternal);
			}
		} 
		#endregion // IsTargetThePrimaryOwnerOfValue

		#endregion Base Class Overrides

		#region Public Properties

		#region DataTable

		public WorksheetDataTable DataTable
        {
            get { return _dataTable; }
        } 
		#endregion // DataTable

		#endregion Public Properties
	}
}
