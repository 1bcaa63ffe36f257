using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Implemented by shapes that hold an image.
	/// </summary>
	internal interface IWorksheetImage
	{
		/// <summary>The image of the shape.</summary>
		ExcelImage Image { get; set; }

		/// <summary>The format the image is preferably saved in.</summary>
		Infragistics.Imaging.ImageFormat PreferredFormat { get; set; }
	}
}
