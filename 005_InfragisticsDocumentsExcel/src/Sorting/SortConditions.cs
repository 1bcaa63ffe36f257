using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Sorting
{
	#region SortCondition

	/// <summary>
	/// Base class for the conditions of <see cref="SortSettings{T}"/>: how the cells of one column
	/// (or row) of the sort region are ordered.
	/// </summary>
	public abstract class SortCondition
	{
		private readonly SortDirection _sortDirection;

		internal SortCondition(SortDirection sortDirection)
		{
			Utilities.VerifyEnumValue(sortDirection);
			_sortDirection = sortDirection;
		}

		/// <summary>Whether the cells are ordered ascending or descending.</summary>
		public SortDirection SortDirection
		{
			get { return _sortDirection; }
		}

		internal abstract SortCondition Clone();

		/// <summary>
		/// Compares the cell of the X row (or column) with the cell of the Y row (or column);
		/// negative when X comes first.
		/// </summary>
		internal abstract int CompareCells<T>(SortSettings<T>.SortOperation operation,
			int rowIndexX, int rowIndexY, short columnIndexX, short columnIndexY) where T : class, ISortable;

		/// <summary>Whether this condition may be used on the same column as <paramref name="condition"/>.</summary>
		internal virtual bool IsAllowedWith(SortCondition condition)
		{
			return this.GetType() != condition.GetType();
		}

		/// <summary>The sortBy value written to xlsx files.</summary>
		internal abstract ST_SortBy SortByValue { get; }

		/// <summary>Applies the direction to an ascending comparison result.</summary>
		internal int ApplyDirection(int ascendingResult)
		{
			return _sortDirection == SortDirection.Descending ? -ascendingResult : ascendingResult;
		}

		/// <summary>
		/// Ordering for "matching cells first" conditions (colors, icons): matching cells come first
		/// ascending and last descending.
		/// </summary>
		internal int CompareMatches(bool matchesX, bool matchesY)
		{
			if (matchesX == matchesY)
				return 0;

			return this.ApplyDirection(matchesX ? -1 : 1);
		}
	}

	#endregion SortCondition

	#region OrderedSortCondition

	/// <summary>Orders the cells by value, ascending or descending.</summary>
	public class OrderedSortCondition : SortCondition
	{
		/// <summary>Creates an ascending condition.</summary>
		public OrderedSortCondition() : this(SortDirection.Ascending) { }

		/// <summary>Creates a condition with the given direction.</summary>
		public OrderedSortCondition(SortDirection sortDirection) : base(sortDirection) { }

		internal override SortCondition Clone()
		{
			return new OrderedSortCondition(this.SortDirection);
		}

		internal override int CompareCells<T>(SortSettings<T>.SortOperation operation, int rowIndexX, int rowIndexY, short columnIndexX, short columnIndexY)
		{
			object x = operation.GetCellValue(rowIndexX, columnIndexX);
			object y = operation.GetCellValue(rowIndexY, columnIndexY);

			// Blanks are always last, whatever the direction.
			bool blankX = IsBlank(x);
			bool blankY = IsBlank(y);
			if (blankX || blankY)
				return blankX == blankY ? 0 : (blankX ? 1 : -1);

			return this.ApplyDirection(operation.CompareValues(x, y));
		}

		internal static bool IsBlank(object value)
		{
			if (value == null)
				return true;

			string text = value as string;
			return text != null && text.Length == 0;
		}

		internal override ST_SortBy SortByValue
		{
			get { return ST_SortBy.value; }
		}
	}

	#endregion OrderedSortCondition

	#region CustomListSortCondition

	/// <summary>Orders the cells by the position of their text in a list (for example month names).</summary>
	public class CustomListSortCondition : SortCondition
	{
		private readonly string[] _list;

		/// <summary>Creates an ascending condition with the given list.</summary>
		public CustomListSortCondition(params string[] list) : this(SortDirection.Ascending, list) { }

		/// <summary>Creates a condition with the given direction and list.</summary>
		public CustomListSortCondition(SortDirection sortDirection, params string[] list) : base(sortDirection)
		{
			if (list == null)
				throw new ArgumentNullException("list");

			if (list.Length == 0)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_CustomListEmpty"), "list");

			_list = (string[])list.Clone();
		}

		/// <summary>The list, in ascending order.</summary>
		public IList<string> List
		{
			get { return Array.AsReadOnly(_list); }
		}

		/// <summary>The list as written to the customList attribute.</summary>
		internal string GetListString()
		{
			return string.Join(",", _list);
		}

		private int IndexInList(string text)
		{
			for (int i = 0; i < _list.Length; i++)
			{
				if (string.Equals(_list[i], text, StringComparison.CurrentCultureIgnoreCase))
					return i;
			}
			return -1;
		}

		internal override SortCondition Clone()
		{
			return new CustomListSortCondition(this.SortDirection, _list);
		}

		internal override int CompareCells<T>(SortSettings<T>.SortOperation operation, int rowIndexX, int rowIndexY, short columnIndexX, short columnIndexY)
		{
			object x = operation.GetCellValue(rowIndexX, columnIndexX);
			object y = operation.GetCellValue(rowIndexY, columnIndexY);

			bool blankX = OrderedSortCondition.IsBlank(x);
			bool blankY = OrderedSortCondition.IsBlank(y);
			if (blankX || blankY)
				return blankX == blankY ? 0 : (blankX ? 1 : -1);

			int indexX = this.IndexInList(operation.GetCellText(rowIndexX, columnIndexX));
			int indexY = this.IndexInList(operation.GetCellText(rowIndexY, columnIndexY));

			// Values of the list come before the others (in list order); the others are ordered
			// by value.
			int result;
			if (indexX >= 0 && indexY >= 0)
				result = indexX.CompareTo(indexY);
			else if (indexX >= 0)
				result = -1;
			else if (indexY >= 0)
				result = 1;
			else
				result = operation.CompareValues(x, y);

			return this.ApplyDirection(result);
		}

		internal override ST_SortBy SortByValue
		{
			get { return ST_SortBy.value; }
		}
	}

	#endregion CustomListSortCondition

	#region FillSortCondition

	/// <summary>Puts the cells with a given fill on top (ascending) or at the bottom (descending).</summary>
	public class FillSortCondition : SortCondition, IColorSortCondition
	{
		private readonly CellFill _fill;

		/// <summary>Creates an ascending condition.</summary>
		public FillSortCondition(CellFill fill) : this(fill, SortDirection.Ascending) { }

		/// <summary>Creates a condition with the given direction.</summary>
		public FillSortCondition(CellFill fill, SortDirection sortDirection) : base(sortDirection)
		{
			if (fill == null)
				throw new ArgumentNullException("fill");

			_fill = fill;
		}

		/// <summary>Creates the condition of a loaded sortCondition from its differential format (null when it can't be found).</summary>
		internal static FillSortCondition CreateFillSortCondition(WorkbookSerializationManager manager, uint? dxfId, SortDirection sortDirection)
		{
			WorksheetCellFormatData dxf = GetDxf(manager, dxfId);
			if (dxf == null)
				return null;

			CellFill fill = dxf.Fill ?? CellFill.NoColor;
			return new FillSortCondition(fill, sortDirection);
		}

		internal static WorksheetCellFormatData GetDxf(WorkbookSerializationManager manager, uint? dxfId)
		{
			if (manager == null || dxfId.HasValue == false)
				return null;

			List<WorksheetCellFormatData> dxfs = manager.Dxfs;
			if (dxfs == null || dxfId.Value >= (uint)dxfs.Count)
				return null;

			return dxfs[(int)dxfId.Value];
		}

		/// <summary>The fill of the cells put on top.</summary>
		public CellFill Fill
		{
			get { return _fill; }
		}

		TResult IColorSortCondition.Accept<TArg, TResult>(IColorSortConditionVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitFillSortCondition(this, argument);
		}

		internal override SortCondition Clone()
		{
			return new FillSortCondition(_fill, this.SortDirection);
		}

		internal override int CompareCells<T>(SortSettings<T>.SortOperation operation, int rowIndexX, int rowIndexY, short columnIndexX, short columnIndexY)
		{
			Workbook workbook = operation.Workbook;
			CellFill target = _fill.ToResolvedColorFill(workbook);
			bool x = object.Equals(operation.GetCellFill(rowIndexX, columnIndexX).ToResolvedColorFill(workbook), target);
			bool y = object.Equals(operation.GetCellFill(rowIndexY, columnIndexY).ToResolvedColorFill(workbook), target);
			return this.CompareMatches(x, y);
		}

		internal override bool IsAllowedWith(SortCondition condition)
		{
			FillSortCondition other = condition as FillSortCondition;
			if (other != null)
				return object.Equals(other._fill, _fill) == false;

			return true;
		}

		internal override ST_SortBy SortByValue
		{
			get { return ST_SortBy.cellColor; }
		}
	}

	#endregion FillSortCondition

	#region FontColorSortCondition

	/// <summary>Puts the cells with a given font color on top (ascending) or at the bottom (descending).</summary>
	public class FontColorSortCondition : SortCondition, IColorSortCondition
	{
		private readonly WorkbookColorInfo _fontColorInfo;

		/// <summary>Creates an ascending condition.</summary>
		public FontColorSortCondition(Color fontColor) : this(Utilities.ToColorInfo(fontColor), SortDirection.Ascending) { }

		/// <summary>Creates an ascending condition.</summary>
		public FontColorSortCondition(WorkbookColorInfo fontColorInfo) : this(fontColorInfo, SortDirection.Ascending) { }

		/// <summary>Creates a condition with the given direction.</summary>
		public FontColorSortCondition(Color fontColor, SortDirection sortDirection) : this(Utilities.ToColorInfo(fontColor), sortDirection) { }

		/// <summary>Creates a condition with the given direction.</summary>
		public FontColorSortCondition(WorkbookColorInfo fontColorInfo, SortDirection sortDirection) : base(sortDirection)
		{
			if (fontColorInfo == null)
				throw new ArgumentNullException("fontColorInfo");

			_fontColorInfo = fontColorInfo;
		}

		/// <summary>Creates the condition of a loaded sortCondition from the font color of its differential format.</summary>
		internal static FontColorSortCondition CreateFontColorSortCondition(WorkbookSerializationManager manager, uint? dxfId, SortDirection sortDirection)
		{
			WorksheetCellFormatData dxf = FillSortCondition.GetDxf(manager, dxfId);
			if (dxf == null)
				return null;

			WorkbookColorInfo colorInfo = dxf.Font == null ? null : dxf.Font.ColorInfo;
			if (colorInfo == null)
				colorInfo = dxf.FontColorInfoResolved ?? WorkbookColorInfo.Automatic;

			return new FontColorSortCondition(colorInfo, sortDirection);
		}

		/// <summary>The font color of the cells put on top.</summary>
		public WorkbookColorInfo FontColorInfo
		{
			get { return _fontColorInfo; }
		}

		TResult IColorSortCondition.Accept<TArg, TResult>(IColorSortConditionVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitFontColorSortCondition(this, argument);
		}

		internal override SortCondition Clone()
		{
			return new FontColorSortCondition(_fontColorInfo, this.SortDirection);
		}

		internal override int CompareCells<T>(SortSettings<T>.SortOperation operation, int rowIndexX, int rowIndexY, short columnIndexX, short columnIndexY)
		{
			Workbook workbook = operation.Workbook;
			int target = _fontColorInfo.GetResolvedColorInternal(workbook, false, true).ToArgb();
			bool x = operation.GetCellFontColor(rowIndexX, columnIndexX).GetResolvedColorInternal(workbook, false, true).ToArgb() == target;
			bool y = operation.GetCellFontColor(rowIndexY, columnIndexY).GetResolvedColorInternal(workbook, false, true).ToArgb() == target;
			return this.CompareMatches(x, y);
		}

		internal override bool IsAllowedWith(SortCondition condition)
		{
			FontColorSortCondition other = condition as FontColorSortCondition;
			if (other != null)
				return object.Equals(other._fontColorInfo, _fontColorInfo) == false;

			return true;
		}

		internal override ST_SortBy SortByValue
		{
			get { return ST_SortBy.fontColor; }
		}
	}

	#endregion FontColorSortCondition

	#region SortMethodExtensions

	internal static class SortMethodExtensions
	{
		/// <summary>Converts the sortMethod attribute of a loaded sortState.</summary>
		internal static SortMethod ToSortMethod(this ST_SortMethod sortMethod)
		{
			switch (sortMethod)
			{
				case ST_SortMethod.pinYin: return SortMethod.PinYin;
				case ST_SortMethod.stroke: return SortMethod.Stroke;
				default: return SortMethod.Default;
			}
		}
	}

	#endregion SortMethodExtensions
}
