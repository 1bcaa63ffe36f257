using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// A reference to something that can hold a value in a calculation: a cell, region or name.
	/// </summary>
	public interface IExcelCalcReference
	{
	}
}
