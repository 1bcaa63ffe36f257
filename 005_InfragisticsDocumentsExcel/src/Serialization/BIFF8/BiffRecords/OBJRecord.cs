using System;
using System.Linq;
using Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Reading is delegated to Obj.LoadObj, which parses the sub-records from the load manager's
	/// current stream.
	/// </summary>
	internal class OBJRecord : Biff8RecordBase
	{
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.OBJ; }
		}

		/// <summary>
		/// Loads the OBJ record from the biff data stream
		/// </summary>
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// The Obj instance is not kept here; anything it needs to retain is handled inside
			// LoadObj.
			Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords.Obj obj = new Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords.Obj();

			obj.LoadObj(loadManager);

			// The shape of the drawing record before is the object's: comments, lines, rectangles,
			// ovals and text boxes are loaded (a comment joins its cell by its NOTE record).
			WorksheetShape shape = loadManager.ContextStack.Current as WorksheetShape;
			if (shape == null)
				return;

			loadManager.ContextStack.Pop();
			switch (obj.Cmo.Ot)
			{
				case ObjectType.Comment:
					WorksheetCellComment comment = new WorksheetCellComment();
					comment.SetAnchors(shape.Worksheet, shape.TopLeftCornerCellInternal, shape.TopLeftCornerPosition, shape.BottomRightCornerCellInternal, shape.BottomRightCornerPosition, false);
					loadManager.LoadedComments.Add(comment);
					shape = comment;
					break;

				case ObjectType.Line:
				case ObjectType.Rectangle:
				case ObjectType.Oval:
				case ObjectType.Text:
					loadManager.ContextStack.Get<Worksheet>().Shapes.Add(shape);
					break;

				default:
					return;
			}

			shape.Obj = obj;
			loadManager.ContextStack.Push(shape);
		}

		/// <summary>
		/// Writes of the specific record to the byte stream by using the current save context from the save manager.
		/// </summary>
		/// <param name="saveManager">Contains information about the current save context.</param>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			saveManager.ContextStack.Get<WorksheetShape>().Obj.Save(saveManager);
		}
	}
}
