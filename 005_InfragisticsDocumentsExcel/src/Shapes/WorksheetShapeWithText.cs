using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Base for shapes that can show text.
	/// </summary>
	public abstract class WorksheetShapeWithText : WorksheetShape
	{
		internal WorksheetShapeWithText()
			: base()
		{
		}

		internal WorksheetShapeWithText(bool initializeDefaults)
			: base(initializeDefaults)
		{
		}

		internal WorksheetShapeWithText(WorksheetShape shape)
			: base(shape)
		{
			WorksheetShapeWithText shapeWithText = shape as WorksheetShapeWithText;
			if (shapeWithText != null)
				this.Text = shapeWithText.Text;
		}

		/// <summary>
		/// The text shown in the shape, or null.
		/// </summary>
		public FormattedText Text { get; set; }
	}
}
