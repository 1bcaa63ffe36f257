namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The sub-types of the attribute token (the option byte of PtgAttr).
	/// </summary>
	internal enum AttrType : byte
	{
		Volatile = 0x01,
		If = 0x02,
		Choose = 0x04,
		Skip = 0x08,
		Sum = 0x10,
		Space = 0x40,
		SpaceVolatile = 0x41,
	}
}
