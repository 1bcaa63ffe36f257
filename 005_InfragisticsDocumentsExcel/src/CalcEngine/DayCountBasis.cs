namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The day count conventions of the financial functions, numbered as their basis argument.
	/// </summary>
	internal enum DayCountBasis
	{
		NASD360 = 0,
		Actual = 1,
		Actual360 = 2,
		Actual365 = 3,
		European360 = 4,
	}
}
