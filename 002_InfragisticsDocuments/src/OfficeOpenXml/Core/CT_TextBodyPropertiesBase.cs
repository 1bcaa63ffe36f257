namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A DrawingML TextBody restricted to the common properties of the two derived classes (CT_TextBody, CT_TextBodyProperties).
	/// </summary>
	internal class CT_TextBodyPropertiesBase
	{
		/// <summary>
		/// Specifies whether columns shall flow from right to left for the text box.
		/// </summary>
		public bool? ColumnsRightToLeft { get; set; }
	}
}
