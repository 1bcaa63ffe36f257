namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Contains settings that affect how a chartsheet is printed.
	/// </summary>
	public class ChartsheetPrintOptions : PrintOptionsBase
	{
		#region Constructor
		/// <summary>
		/// The flag tells the base class whether the options belong to a custom view rather than
		/// the sheet.
		/// </summary>
		internal ChartsheetPrintOptions( Chartsheet sheet, bool isOwnedByCustomView )
			: base( sheet, isOwnedByCustomView )
		{
		}
		#endregion  // Constructor
	}
}
