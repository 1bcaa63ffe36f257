namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The owner of a <see cref="WorksheetCellFormatProxy"/>: told before and after a format value of
	/// the proxy changes.
	/// </summary>
	internal interface IWorksheetCellFormatProxyOwner
	{
		WorksheetCellFormatData GetAdjacentFormatForBorderResolution(WorksheetCellFormatProxy sender, CellFormatValue borderValue);
		void OnCellFormatValueChanged(WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options);
		void OnCellFormatValueChanging(WorksheetCellFormatProxy sender, CellFormatValue values);
		void VerifyFormatOptions(WorksheetCellFormatProxy sender, WorksheetCellFormatOptions formatOptions);
	}
}
