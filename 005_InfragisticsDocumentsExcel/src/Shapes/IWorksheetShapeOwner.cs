using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Owns a collection of shapes: a worksheet, a chartsheet or a shape group.
	/// </summary>
	internal interface IWorksheetShapeOwner
	{
		/// <summary>Whether the owner's shapes are directly on the sheet (not inside a group).</summary>
		bool AreChildrenTopMost { get; }

		/// <summary>The shapes.</summary>
		WorksheetShapeCollection Shapes { get; }

		/// <summary>Called when a shape of the owner moves or changes size.</summary>
		void OnChildShapeBoundsChanged(WorksheetShape childShape, WorksheetCellAddress oldTopLeftCell, WorksheetCellAddress oldBottomRightCell, bool isNotifyOnly);

		/// <summary>Called when a shape is added.</summary>
		void OnShapeAdded(WorksheetShape shape);

		/// <summary>Called when a shape is removed.</summary>
		void OnShapeRemoved(WorksheetShape shape);
	}
}
