/*
 * Holds precomputed per-row and per-sheet facts used during serialization. The row and worksheet
 * caches take their values once in the constructor and keep them in readonly fields.
 * SheetSerializationCache instead exposes plain mutable fields for shape and background
 * bookkeeping. WorksheetSerializationCache also owns a comment-shape list and two dictionaries of
 * Dxf ids, each created empty in its constructor. Its lookup methods turn a missing key into null
 * rather than throwing.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.Excel.Serialization
{
	internal class WorksheetRowSerializationCache
	{
		public readonly bool HasCollapseIndicator;
		public readonly bool HasData;
		public readonly ushort FirstCell;
		public readonly ushort FirstCellInUndefinedTail;

		/// <summary>
		/// Every parameter is optional, so new WorksheetRowSerializationCache() gives a row with no
		/// data, no collapse indicator and both cell indexes at 0.
		/// </summary>
		public WorksheetRowSerializationCache(bool hasData = false, bool hasCollapseIndicator = false, ushort firstCell = 0, ushort firstCellInUndefinedTail = 0)
		{
			this.HasCollapseIndicator = hasCollapseIndicator;
			this.HasData = hasData;
			this.FirstCell = firstCell;
			this.FirstCellInUndefinedTail = firstCellInUndefinedTail;
		}
	}

	internal class SheetSerializationCache
	{
		/// <summary>
		/// These are public mutable fields, unlike the readonly data in the other caches, so they
		/// can be filled in after construction.
		/// </summary>
		public string ImageBackgroundId;
		public uint MaxAssignedShapeId;
		public uint NumberOfShapes;
		public uint PatriarchShapeId;

		public SheetSerializationCache()
		{
		}
	}

	internal class WorksheetSerializationCache : SheetSerializationCache
	{
		public readonly ushort FirstColumn;
		public readonly ushort FirstColumnInUndefinedTail;
		public readonly uint FirstRow;
		public readonly uint FirstRowInUndefinedTail;
		public readonly byte MaxColumnOutlineLevel;
		public readonly byte MaxRowOutlineLevel;
		public readonly int RowBlockCount;
		/// <summary>
		/// This list is created once and never replaced; CommentShapes returns this same list, so
		/// callers add to it in place.
		/// </summary>
		private readonly List<WorksheetCellComment> _commentShapes;

		internal readonly Dictionary<short, uint> WorksheetFilterSortConditionDxfIds;
		internal readonly Dictionary<int, uint> WorksheetSortConditionDxfIds;

		public WorksheetSerializationCache(ushort firstColumn, ushort firstColumnInUndefinedTail, uint firstRow, uint firstRowInUndefinedTail, byte maxColumnOutlineLevel, byte maxRowOutlineLevel, int rowBlockCount)
		{
			this.FirstColumn = firstColumn;
			this.FirstColumnInUndefinedTail = firstColumnInUndefinedTail;
			this.FirstRow = firstRow;
			this.FirstRowInUndefinedTail = firstRowInUndefinedTail;
			this.MaxColumnOutlineLevel = maxColumnOutlineLevel;
			this.MaxRowOutlineLevel = maxRowOutlineLevel;
			this.RowBlockCount = rowBlockCount;

			this._commentShapes = new List<WorksheetCellComment>();

			this.WorksheetFilterSortConditionDxfIds = new Dictionary<short, uint>();
			this.WorksheetSortConditionDxfIds = new Dictionary<int, uint>();
		}

		internal List<WorksheetCellComment> CommentShapes
		{
			get { return this._commentShapes; }
		}

		/// <summary>
		/// A missing index yields null: if only key 3 was stored, relIndex 3 returns its id and
		/// relIndex 4 returns null.
		/// </summary>
		public uint? GetWorksheetFilterSortConditionDxfIds(short relIndex)
		{
			uint result;
			if (this.WorksheetFilterSortConditionDxfIds.TryGetValue(relIndex, out result))
				return result;

			return null;
		}

		public uint? GetWorksheetSortConditionDxfIds(int relIndex)
		{
			uint result;
			if (this.WorksheetSortConditionDxfIds.TryGetValue(relIndex, out result))
				return result;

			return null;
		}
	}
}
