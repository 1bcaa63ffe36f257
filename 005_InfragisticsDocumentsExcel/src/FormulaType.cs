namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Stored as a byte with implicit values. Per the note below, new types go at the end so
	/// existing values keep their numbers.
	/// </summary>
	internal enum FormulaType : byte
	{
		Formula,
		ArrayFormula,
		SharedFormula,
		NamedReferenceFormula,
		ExternalNamedReferenceFormula,
		ListDataValidationFormula,

		// Subsequent formula types should be added at the end of the enum.
		NonListDataValidationFormula,
		
		/// <summary>
		/// Formula type of ConditionalFormat
		/// </summary>
		ConditionalFormatFormula,

		// Other names callers use for an ordinary formula; they are not further types.
		Default = Formula,
		Cell = Formula,
		Normal = Formula,
		R1C1 = Formula,
		SimpleArg = Formula,
		SharedFormulaRoot = SharedFormula,
		Named = NamedReferenceFormula,
	}
}
