namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	// Constants of formulas as BIFF8 stores them ([MS-XLS] 2.5.198.x).
	internal static class BIFF8Formula
	{
		internal static class FunctionVOperator
		{
			// The function index of a tFuncVar that calls an add-in or user-defined function: the
			// function itself is named by the first argument (a name token).
			public const ushort AddInFunctionId = FormulaUtilities.Function.AddInFunctionId;
			public const ushort UserDefinedFunctionId = FormulaUtilities.Function.AddInFunctionId;
		}
	}
}
