namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Calculation mode used for formulas in a workbook.
	/// </summary>
	public enum CalculationMode
	{
		/// <summary>
		/// Formulas are only recalculated when requested.
		/// </summary>
		Manual = 0,
		
		/// <summary>
		/// Formulas are recaulculated whenever formula values change or when either workbook or 
		/// sheet formatting changes.
		/// </summary>
		Automatic = 1,
		
		/// <summary>
		/// Formulas are recalculated whenever formula values change or when either 
		/// workbook or sheet formatting changes except for formulas which reference data tables.
		/// </summary>
		AutomaticExceptForDataTables = 2,
	}
}
