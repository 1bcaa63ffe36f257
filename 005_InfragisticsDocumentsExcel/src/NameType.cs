namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// What a defined name stands for.
	/// </summary>
	internal enum NameType
	{
		General,
		Name,
		OleObject,
		AddInFunctionName,
	}
}
