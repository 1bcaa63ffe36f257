using System;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// The place a formula is read, written or calculated in: its workbook and sheet, the cell that
	/// owns it (relative references count from that cell), the file format and the culture.
	/// </summary>
	internal class FormulaContext
	{
		#region Member Variables

		private readonly Workbook _workbook;
		private readonly Sheet _sheet;
		private readonly Formula _formula;
		private readonly WorkbookFormat _format;
		private readonly CultureInfo _culture;
		private readonly CellReferenceMode _cellReferenceMode;
		private readonly WorksheetCellAddress _owningCellAddress;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// A context at the cell that owns <paramref name="formula"/>.
		/// </summary>
		public FormulaContext(Workbook workbook, Formula formula)
			: this(workbook, formula.Sheet, formula.OwningCellAddress, formula, null, null)
		{
		}

		/// <summary>
		/// A context at the cell in <paramref name="row"/> and <paramref name="columnIndex"/>.
		/// </summary>
		public FormulaContext(Workbook workbook, Worksheet worksheet, WorksheetRow row, short columnIndex, Formula formula)
			: this(workbook, worksheet,
				row == null ? WorksheetCellAddress.InvalidReference : new WorksheetCellAddress(row.Index, columnIndex),
				formula, null, null)
		{
		}

		/// <summary>
		/// A context at a cell given by its indexes; a null culture means that of the workbook.
		/// </summary>
		public FormulaContext(Sheet sheet, int rowIndex, int columnIndex, WorkbookFormat format, Formula formula, CultureInfo culture, CellReferenceMode cellReferenceMode)
		{
			this._sheet = sheet;
			this._workbook = sheet == null ? null : sheet.Workbook;
			this._formula = formula;
			this._format = format;
			this._culture = culture ?? (this._workbook != null ? this._workbook.CultureResolved : CultureInfo.CurrentCulture);
			this._cellReferenceMode = cellReferenceMode;
			this._owningCellAddress = rowIndex < 0 || columnIndex < 0
				? WorksheetCellAddress.InvalidReference
				: new WorksheetCellAddress(rowIndex, (short)columnIndex);
		}

		/// <summary>
		/// A context with no workbook or cell, for formulas that are parsed or written on their own.
		/// </summary>
		public FormulaContext(Formula formula, CellReferenceMode cellReferenceMode, CultureInfo culture)
		{
			this._formula = formula;
			this._format = formula == null ? WorkbookFormat.Excel2007 : formula.CurrentFormat;
			this._culture = culture ?? CultureInfo.CurrentCulture;
			this._cellReferenceMode = cellReferenceMode;
			this._owningCellAddress = formula == null ? WorksheetCellAddress.InvalidReference : formula.OwningCellAddress;
		}

		private FormulaContext(Workbook workbook, Sheet sheet, WorksheetCellAddress owningCellAddress, Formula formula, CultureInfo culture, CellReferenceMode? cellReferenceMode)
		{
			this._workbook = workbook ?? (sheet == null ? null : sheet.Workbook);
			this._sheet = sheet;
			this._formula = formula;
			this._owningCellAddress = owningCellAddress;

			if (this._workbook != null)
			{
				this._format = this._workbook.CurrentFormat;
				this._culture = culture ?? this._workbook.CultureResolved;
				this._cellReferenceMode = cellReferenceMode ?? this._workbook.CellReferenceMode;
			}
			else
			{
				this._format = formula == null ? WorkbookFormat.Excel2007 : formula.CurrentFormat;
				this._culture = culture ?? CultureInfo.CurrentCulture;
				this._cellReferenceMode = cellReferenceMode ?? CellReferenceMode.A1;
			}
		}

		#endregion // Constructors

		#region Properties

		/// <summary>The reference mode formula text is read and written in.</summary>
		public CellReferenceMode CellReferenceMode
		{
			get { return this._cellReferenceMode; }
		}

		/// <summary>The culture formula text is read and written in.</summary>
		public CultureInfo Culture
		{
			get { return this._culture; }
		}

		/// <summary>The file format whose limits apply.</summary>
		public WorkbookFormat Format
		{
			get { return this._format; }
		}

		/// <summary>The formula.</summary>
		public Formula Formula
		{
			get { return this._formula; }
		}

		/// <summary>Whether there is an owning cell that relative references count from.</summary>
		public bool HasCellContext
		{
			get { return this._owningCellAddress.IsValid; }
		}

		/// <summary>The cell that owns the formula, or an invalid address.</summary>
		public WorksheetCellAddress OwningCellAddress
		{
			get { return this._owningCellAddress; }
		}

		/// <summary>The sheet of the formula, or null.</summary>
		public Sheet Sheet
		{
			get { return this._sheet; }
		}

		/// <summary>The workbook of the formula, or null.</summary>
		public Workbook Workbook
		{
			get { return this._workbook; }
		}

		/// <summary>The worksheet of the formula, or null when it is not on a worksheet.</summary>
		public Worksheet Worksheet
		{
			get { return this._sheet as Worksheet; }
		}

		#endregion // Properties
	}
}
