namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The group a cell style is listed under.
	/// </summary>
	internal enum StyleCategory
	{
		Custom,
		GoodBadNeutral,
		DataModel,
		TitleAndHeading,
		Themed,
		NumberFormat,
	}
}
