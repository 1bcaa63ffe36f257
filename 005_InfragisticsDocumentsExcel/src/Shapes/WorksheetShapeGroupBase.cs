using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Base for shapes that contain other shapes: groups and charts.
	/// </summary>
	public abstract class WorksheetShapeGroupBase : WorksheetShape
	{
		internal WorksheetShapeGroupBase()
			: base()
		{
		}

		internal WorksheetShapeGroupBase(bool loading)
			: base(!loading)
		{
		}

		internal WorksheetShapeGroupBase(WorksheetShape shape)
			: base(shape)
		{
		}
	}
}
