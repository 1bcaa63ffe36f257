using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The common part of a row and a column of a worksheet.
	/// </summary>
	public abstract class RowColumnBase : IWorksheetCellFormatProxyOwner
	{
		internal const byte MaxOutlineLevel = 7;

		private Worksheet _worksheet;
		private int _index;
		private bool _wasRemoved;

		internal RowColumnBase(Worksheet worksheet, int index)
		{
			_worksheet = worksheet;
			_index = index;
		}

		/// <summary>The worksheet of the row or column.</summary>
		public Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		/// <summary>The zero-based index in the worksheet.</summary>
		public int Index
		{
			get
			{
				if (_wasRemoved)
					return -1;
				return _index;
			}
		}

		/// <summary>Whether the row or column is hidden.</summary>
		public abstract bool Hidden { get; set; }

		/// <summary>The outline (group) level, 0 to 7.</summary>
		public abstract int OutlineLevel { get; set; }

		/// <summary>The format of the cells of the row or column that have none of their own.</summary>
		public abstract IWorksheetCellFormat CellFormat { get; }

		internal bool WasRemoved
		{
			get { return _wasRemoved; }
		}

		internal void InitializeIndex(int index, bool applyingChangesToTree)
		{
			_index = index;
		}

		internal virtual void OnRemovedFromCollection()
		{
			_wasRemoved = true;
		}

		internal static void VerifyOutlineLevel(int value)
		{
			if (value < 0 || MaxOutlineLevel < value)
				throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_OutlineLevel"));
		}

		#region IWorksheetCellFormatProxyOwner

		WorksheetCellFormatData IWorksheetCellFormatProxyOwner.GetAdjacentFormatForBorderResolution(WorksheetCellFormatProxy sender, CellFormatValue borderValue)
		{
			return null;
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanged(WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options)
		{
			this.OnCellFormatValueChanged(sender, values, options);
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanging(WorksheetCellFormatProxy sender, CellFormatValue values)
		{
		}

		void IWorksheetCellFormatProxyOwner.VerifyFormatOptions(WorksheetCellFormatProxy sender, WorksheetCellFormatOptions formatOptions)
		{
		}

		internal virtual void OnCellFormatValueChanged(WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options)
		{
		}

		#endregion // IWorksheetCellFormatProxyOwner
	}
}
