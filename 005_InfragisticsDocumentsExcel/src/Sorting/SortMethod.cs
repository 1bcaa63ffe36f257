namespace Infragistics.Documents.Excel.Sorting
{ 
	/// <summary>
	/// Comparison method used when ordering text values.
	/// </summary>
	internal enum SortMethod
	{ 
		// Normal/ordinal sorting
		Default,

		// PinYin sorting
		PinYin,

		// Stroke sorting
		Stroke
	}
}
