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
		}
	}
}
