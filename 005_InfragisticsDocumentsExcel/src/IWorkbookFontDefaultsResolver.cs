namespace Infragistics.Documents.Excel
{
	// There are 3 default fonts.
	// The first is conceptually associated with the Normal style and it marks which font should be used
	// as the Normal/General font has changed over the different versions of excel.
	//
	// The second default font is associated with the cell format used by cells when only a font is 
	// specified but nothing else.
	//
	// The third default font is used for font elements in a formatted string unless otherwise specified.
	//
	// The first requirement that we have is that if a cell only has a font element, when you change the normal
	// font the cell should also change.
	//
	// The second requirement is that if a formatted string uses any font elements, the change to the default
	// font shouldn't make all the other elements inherit from the style.
	//
	// So we need to be able to resolve the 2 default fonts. This abstraction is used by the worksheet with
	// the font style cell format and a style with the property normal that resolved to a normal cell format.
	//
	internal interface IWorkbookFontDefaultsResolver
	{
		/// <summary>
		/// Resolves the default fonts onto the given font data, as described above.
		/// </summary>
		void ResolveDefaults(WorkbookFontData font);
	}
}
