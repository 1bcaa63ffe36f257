namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The input method mode of a data validation rule, with the values the DV record stores.
	/// </summary>
	public enum DataValidationImeMode
	{
		NoControl = 0,
		On = 1,
		Off = 2,
		Disabled = 3,
		Hiragana = 4,
		FullKatakana = 5,
		HalfKatakana = 6,
		FullAlpha = 7,
		HalfAlpha = 8,
		FullHangul = 9,
		HalfHangul = 10,
	}
}
