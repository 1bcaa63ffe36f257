namespace Infragistics.Documents.OfficeOpenXml.Word
{
	/// <summary>
	/// The kind of a field formatting switch: \@ (date and time), \# (numeric) or \* (general).
	/// </summary>
	internal enum FormattingCategory
	{
		DateAndTime,
		Numeric,
		General,
	}

	/// <summary>
	/// The general formatting a field keeps; only MERGEFORMAT is known.
	/// </summary>
	internal enum FormattingType
	{
		None,
		GeneralMergeFormat,
	}

	/// <summary>
	/// The group a field type belongs to.
	/// </summary>
	internal enum FieldCategory
	{
		LinksAndReferences,
	}

	/// <summary>
	/// The field types that are read and written; names are the field codes.
	/// </summary>
	internal enum FieldType
	{
		HYPERLINK,
		INCLUDEPICTURE,
		SHAPE,
	}
}
