namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// What happened to a named reference the calculation engine is told about.
	/// </summary>
	internal enum ReferenceActionCode
	{
		Create,
		Remove,
	}
}
