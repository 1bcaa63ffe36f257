namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The size of the character count stored before a string in a BIFF record.
	/// </summary>
	internal enum LengthType
	{
		EightBit,
		SixteenBit,
	}
}
